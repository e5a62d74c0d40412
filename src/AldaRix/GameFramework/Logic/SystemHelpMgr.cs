using System;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The guide: on an occasion (a mode and its parameter) it plays the steps that
    /// Config/SystemHelp.xml lists for it on the HUD, one by one as the things each step waits on
    /// happen, then calls back.
    /// </summary>
    public static class SystemHelpMgr
    {
        /// <summary>
        /// The hint text of the guide that runs.
        /// </summary>
        public static string ActiveHintText = string.Empty;

        private static int[] steps;
        private static int stepIndex, stepParam;
        private static EventHandler helpDone;

        /// <summary>
        /// The HUD plays the steps.
        /// </summary>
        private static ISystemHelpPart HelpPart
        {
            get { return PlayZone.GlobalPlayZone; }
        }

        /// <summary>
        /// While a step masks the screen, NPCs cannot be clicked.
        /// </summary>
        public static bool DisableNpcClick(int extensionID)
        {
            return null != steps && null != SystemHelpPart.MaskTarget;
        }

        /// <summary>
        /// Starts the guide of the mode for the parameter; false when there is none.
        /// </summary>
        public static bool ShowSystemHelp(SystemHelpModes mode, int param, EventHandler done = null)
        {
            XElement xml = Global.LoadXml("Config/SystemHelp");
            if (null == xml || null == HelpPart)
            {
                return false;
            }
            foreach (XElement help in xml.Elements("Help"))
            {
                if ((string)help.Attribute("Mode") == mode.ToString() && (int)help.Attribute("Param") == param)
                {
                    steps = Global.String2IntArray((string)help.Attribute("Steps"), ',');
                    stepIndex = 0;
                    stepParam = param;
                    helpDone = done;
                    ActiveHintText = Global.GetLang((string)help.Attribute("HintText") ?? string.Empty);
                    PlayStep();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Plays the one guide step id with its parameter (a drama's follow-up hint).
        /// </summary>
        public static void ShowHint(int id, int param)
        {
            steps = new int[] { id };
            stepIndex = 0;
            stepParam = param;
            helpDone = null;
            PlayStep();
        }

        /// <summary>
        /// Takes the step's marks off the screen (the mask and the hint); the guide goes on.
        /// </summary>
        public static void Reset()
        {
            SystemHelpPart.HideMask();
            SystemHelpPart.ShowHintTextNoTarget(false, string.Empty, 0);
        }

        /// <summary>
        /// A thing the guide waits on changed: the next step plays, or the guide ends after the last.
        /// </summary>
        public static void OnAction(UIObjIDs objID, HelpStateEvents stateEvent, int arg = 0)
        {
            if (null == steps)
            {
                return;
            }
            stepIndex++;
            PlayStep();
        }

        private static void PlayStep()
        {
            if (stepIndex < steps.Length)
            {
                HelpPart.DoAction(steps[stepIndex], stepParam);
                return;
            }
            steps = null;
            ActiveHintText = string.Empty;
            SystemHelpPart.SetMask(null, new UnityEngine.Vector4());
            EventHandler done = helpDone;
            helpDone = null;
            if (null != done)
            {
                done(null, EventArgs.Empty);
            }
        }
    }
}
