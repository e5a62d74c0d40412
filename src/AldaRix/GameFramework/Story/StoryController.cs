using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameFramework.Story
{
    /// <summary>
    /// Plays the stories of Config/Story.xml. A story is a list of steps; a step's actions run
    /// together, each a call of the StoryManager method of its name ("Args" split by ';'); the
    /// story moves on when a StoryManager timer or callback calls PlayNextActions. A step with
    /// "Wait" (KillMonster, MonsterHp, AttackCount) holds until that fight trigger fires.
    /// </summary>
    public class StoryController
    {
        public static bool IsPlayStorying;
        public static bool IsPlayStoryEnd = true;
        public static bool IsPlayDialogStorying;
        public static bool isKillMonsterTriggerStory, isMonsterHpTriggerStory, isAttackMonsterCount;
        /// <summary>The opening caption tells the server the opening has been seen (once).</summary>
        public static bool isMessageServer;
        public static bool isFollowRoleMoveAtStory;
        public static Vector3 followPos;
        public static int attackMonsterId, cur_story_id;
        public static StoryManager storyManager;
        static List<XElement> steps = new List<XElement>();
        static int curStep, version;

        /// <summary>
        /// Starts a story by id; false when there is none. The first story of a role (save id 0)
        /// is the opening one and reports its start to the server.
        /// </summary>
        public static bool PlayStory(int id)
        {
            XElement xml = Global.GetGameResXml("Config/Story.xml");
            XElement story = xml == null ? null : xml.Elements("Story").FirstOrDefault(s => (int)s.Attribute("ID") == id);
            if (story == null)
            {
                return false;
            }
            if (storyManager == null)
            {
                storyManager = new GameObject("StoryManager").AddComponent<StoryManager>();
            }
            cur_story_id = id;
            isMessageServer = Global.Data.roleData.curStoryId == 0;
            steps = story.Elements("Step").ToList();
            curStep = -1;
            IsPlayStorying = true;
            IsPlayStoryEnd = false;
            // The story stands over the real stage: its joystick is hidden until the story ends.
            NGUITools.SetActive(Global.Joystick.gameObject, false);
            storyManager.StartHeartBeat();
            PlayNextActions();
            return true;
        }

        public static void PlayNextActions()
        {
            if (!IsPlayStorying)
            {
                return;
            }
            version++;
            if (++curStep >= steps.Count)
            {
                IsPlayStorying = false;
                IsPlayStoryEnd = true;
                IsPlayDialogStorying = false;
                NGUITools.SetActive(Global.Joystick.gameObject, true);
                storyManager.SendCmd(false);
                // Mode 1: a story has ended (its id); its drama, if any, plays.
                DramaManager.Instance.CreateDramaByMode(1, cur_story_id);
                return;
            }
            XElement step = steps[curStep];
            storyManager.CleanData();
            switch ((string)step.Attribute("Wait"))
            {
                case "KillMonster":
                    isKillMonsterTriggerStory = true;
                    storyManager.playDeadMaxNum = 0;
                    return;
                case "MonsterHp":
                    isMonsterHpTriggerStory = true;
                    storyManager.monsterId = (int)step.Attribute("MonsterId");
                    storyManager.monsterHpRatio = (int)step.Attribute("HpLost");
                    return;
                case "AttackCount":
                    isAttackMonsterCount = true;
                    attackMonsterId = (int)step.Attribute("MonsterId");
                    storyManager.attackMonsterMaxCount = (int)step.Attribute("Count");
                    storyManager.attackMonsterCurCount = 0;
                    return;
            }
            RunStep(step);
        }

        /// <summary>
        /// Goes on after a pause step.
        /// </summary>
        public static void GoOnPlayStoryAction()
        {
            PlayNextActions();
        }

        public static void PlayStoryAtMonsterHp()
        {
            isMonsterHpTriggerStory = false;
            RunStep(steps[curStep]);
        }

        public static void PlayStoryAttackMonsterCount()
        {
            isAttackMonsterCount = false;
            RunStep(steps[curStep]);
        }

        public static void PlayStoryAtKillMonster()
        {
            isKillMonsterTriggerStory = false;
            RunStep(steps[curStep]);
        }

        /// <summary>
        /// Puts the story's models on the layer the dialogue camera draws.
        /// </summary>
        public static void ChangeModelLayerDialogStory(string layer)
        {
            ModelCtrlWrapper.Instance.SetLayer(LayerMask.NameToLayer(layer));
        }

        /// <summary>
        /// Presets the completion counters from the step's actions, then calls each action; stops
        /// early when an action has already moved the story on.
        /// </summary>
        static void RunStep(XElement step)
        {
            List<XElement> actions = step.Elements("Action").ToList();
            Func<string, int> count = name => actions.Count(a => (string)a.Attribute("Name") == name);
            storyManager.createModelMaxNum = count("CreateModel");
            storyManager.walkMaxNum = count("ModelWalkOrRun");
            storyManager.playSkillMaxNum = count("ModelSkill");
            storyManager.playDeadMaxNum = count("ModelDie");
            storyManager.changeEquipMaxNum = count("ChangeEquip");
            int run = version;
            foreach (XElement action in actions)
            {
                Invoke((string)action.Attribute("Name"), ((string)action.Attribute("Args") ?? "").Split(';'));
                if (run != version || !IsPlayStorying)
                {
                    break;
                }
            }
        }

        static void Invoke(string name, string[] args)
        {
            MethodInfo m = typeof(StoryManager).GetMethod(name);
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                string a = i < args.Length ? args[i] : null;
                Type t = ps[i].ParameterType;
                if (a == null && ps[i].HasDefaultValue)
                    values[i] = ps[i].DefaultValue;
                else if (t == typeof(Vector3))
                    values[i] = StringUtil.StringToVec3(a);
                else if (t == typeof(List<int>))
                    values[i] = string.IsNullOrEmpty(a) ? new List<int>() : a.Split(',').Select(int.Parse).ToList();
                else if (t == typeof(string))
                    values[i] = a ?? string.Empty;
                else
                    values[i] = Convert.ChangeType(string.IsNullOrEmpty(a) ? "0" : a, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            m.Invoke(storyManager, values);
        }
    }
}
