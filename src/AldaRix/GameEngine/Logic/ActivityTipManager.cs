using System;
using AldaRix.GameFramework.Logic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The tips of the timed activities (system parameter ActivityTips: "name,fromHour,toHour|…").
    /// </summary>
    public static partial class ActivityTipManager
    {
        /// <summary>
        /// On entering a map, the activities that run at this hour are announced.
        /// </summary>
        public static void OnEnterGame()
        {
            int hour = DateTime.Now.Hour;
            foreach (string entry in Global.GetSystemParamByName("ActivityTips").Split('|'))
            {
                string[] fields = entry.Split(',');
                if (fields.Length == 3 && hour >= Global.SafeConvertToInt32(fields[1]) && hour < Global.SafeConvertToInt32(fields[2]))
                {
                    Super.HintMainText(Global.GetLang(fields[0]));
                }
            }
        }
    }
}
