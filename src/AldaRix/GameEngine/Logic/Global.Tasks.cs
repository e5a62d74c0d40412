using System.Collections.Generic;
using System.Xml.Linq;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Daily-task claim choices, the activity groups and the pickup filter's flag.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// The daily task goes on by itself after a claim; its star is raised and its awards doubled.
        /// </summary>
        public static bool isAutoRichangTaskComplete, isRichangTaskAutoStar, isRichangTaskAutoDouble;

        /// <summary>
        /// The activity groups shown, in the order of the view's group list.
        /// </summary>
        public static List<TestItemVO> m_TabListItem = new List<TestItemVO>();

        /// <summary>
        /// The saved auto-fight settings: the drink thresholds and the pickup filter that the server
        /// keeps for the role, the rest as SaveAutoFightSettings left them on this device.
        /// </summary>
        public static void LoadAutoFightSettings()
        {
            LocalAutoFightData d = Data.AutoFightData;
            d.SkillID = PlayerPrefs.GetInt("AutoFight_SkillID", d.SkillID);
            d.FightRadius = PlayerPrefs.GetInt("AutoFight_FightRadius", d.FightRadius);
            d.AutoZhaohuanShenshou = 1 == PlayerPrefs.GetInt("AutoFight_AutoZhaohuanShenshou", 0);
            d.AutoRealive = 1 == PlayerPrefs.GetInt("AutoFight_AutoRealive", 0);
            d.AutoAntiAttack = 1 == PlayerPrefs.GetInt("AutoFight_AutoAntiAttack", 0);
            d.AutoGrugNoneEnough = 1 == PlayerPrefs.GetInt("AutoFight_AutoGrugNoneEnough", 0);
            d.DontAttackBigBoss = 1 == PlayerPrefs.GetInt("AutoFight_DontAttackBigBoss", 0);
            d.LifeLessThanX = Data.roleData.AutoLifeV;
            d.MagicLessThanX = Data.roleData.AutoMagicV;
            SetAutoGetThingsValus(d, Data.roleData.AutoGetThingFlag);
        }

        public static List<string> ConvertStr2List(string str, char sep)
        {
            return new List<string>(str.Split(sep));
        }

        /// <summary>
        /// The groups the role keeps folded in the list of that index (2 the activities), as saved.
        /// </summary>
        public static List<int> GetRoleExpandTag(int index)
        {
            List<int> list = new List<int>();
            foreach (string s in PlayerPrefs.GetString("ExpandTag" + index, string.Empty).Split(','))
            {
                if (s.Length > 0) list.Add(int.Parse(s));
            }
            return list;
        }

        /// <summary>
        /// The role's count of the day for that class of task; null when it has done none.
        /// </summary>
        public static DailyTaskData FindDailyTaskDataByTaskClass(int taskClass)
        {
            return null == Data.roleData.MyDailyTaskDataList ? null : Data.roleData.MyDailyTaskDataList.Find(d => d.TaskClass == taskClass);
        }

        /// <summary>
        /// How many daily tasks a day allows (SystemParams MaxDailyTaskNum) plus those the role bought.
        /// </summary>
        public static int GetMaxDailyTaskNum(int taskClass, DailyTaskData dailyTask)
        {
            return (int)GetSystemParamIntByName("MaxDailyTaskNum") + (null == dailyTask ? 0 : dailyTask.ExtNum);
        }

        /// <summary>
        /// What a star level multiplies (Config/TaskStarInfo.xml); null for an unknown level.
        /// </summary>
        public static TaskStarInfo GetTaskStarInfo(int starLevel)
        {
            foreach (XElement item in LoadXml("Config/TaskStarInfo").Elements("Star"))
            {
                if ((int)item.Attribute("Level") == starLevel)
                {
                    return new TaskStarInfo { ExpModule = (double)item.Attribute("ExpModule"), XingHunXiShu = (double)item.Attribute("XingHunXiShu") };
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the flag and spreads its bits over the ten choices.
        /// </summary>
        public static void SetAutoGetThingsValus(LocalAutoFightData d, int flag)
        {
            d.AutoPickThingFlags = flag;
            d.Color_Bai = 0 != (flag & 1);
            d.Color_Lv = 0 != (flag & 2);
            d.Color_Lan = 0 != (flag & 4);
            d.Color_Zi = 0 != (flag & 8);
            d.BaoShi = 0 != (flag & 16);
            d.YuMao = 0 != (flag & 32);
            d.YaoPin = 0 != (flag & 64);
            d.JinBi = 0 != (flag & 128);
            d.MenPiaoCaiLiao = 0 != (flag & 256);
            d.QiTaDaoJu = 0 != (flag & 512);
            d.AutoGetEquips = d.Color_Bai || d.Color_Lv || d.Color_Lan || d.Color_Zi;
            d.AutoGetThings = flag > 15;
        }
    }

    /// <summary>
    /// The kinds of daily task counted by the server.
    /// </summary>
    public enum TaskTypes
    {
        TASK_RICHANG = 1,
    }

    /// <summary>
    /// A task's star levels; the diamond star is the highest.
    /// </summary>
    public enum TaskStarLevel
    {
        TASK_STAR_DIAMOND = 5,
    }

    /// <summary>
    /// What a task star multiplies: experience and star soul.
    /// </summary>
    public class TaskStarInfo
    {
        public double ExpModule, XingHunXiShu;
    }

    /// <summary>
    /// Shared values of the windows: which activity tab and activity to open.
    /// </summary>
    public class GlobalValue
    {
        private static readonly GlobalValue instance = new GlobalValue();
        public FuBenData FuBenData = new FuBenData();

        public static GlobalValue Instance()
        {
            return instance;
        }
    }

    /// <summary>
    /// The activity tab to open at, and the activity to press (-1 none).
    /// </summary>
    public class FuBenData
    {
        public int TaskOpenTabIndex, OpenActiveTaskID = -1;
    }

    /// <summary>
    /// The UI system's loads.
    /// </summary>
    public class U3DAPI
    {
        private static readonly U3DAPI ui = new U3DAPI();

        public static U3DAPI UISystem()
        {
            return ui;
        }

        public T Get<T>(string name) where T : Object
        {
            return Resources.Load<T>(name);
        }
    }

    /// <summary>
    /// The activity links of Config/ActiveLink.xml.
    /// </summary>
    public static class XmlParser
    {
        public static List<ActiveLinkData> GetActiveLinks()
        {
            List<ActiveLinkData> list = new List<ActiveLinkData>();
            foreach (XElement item in Global.LoadXml("Config/ActiveLink").Elements("Link"))
            {
                list.Add(new ActiveLinkData { ID = (int)item.Attribute("ID"), LinkID = (int)item.Attribute("LinkID"), Tab = (int)item.Attribute("Tab"), Name = (string)item.Attribute("Name"), Desc = (string)item.Attribute("Desc") });
            }
            return list;
        }

        /// <summary>
        /// The link of the activity; -1 when there is none.
        /// </summary>
        public static int GetActiveTaskLinkId(int id)
        {
            ActiveLinkData data = GetActiveLinks().Find(d => d.ID == id);
            return null == data ? -1 : data.LinkID;
        }
    }

    /// <summary>
    /// An activity: its tab, the window it links to, its name and what it is.
    /// </summary>
    public class ActiveLinkData
    {
        public int ID, LinkID, Tab;
        public string Name, Desc;
    }
}
