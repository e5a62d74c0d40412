using System.Collections.Generic;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameFramework.Logic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The rules of skills, goods and system parameters (Config/SystemParams.xml), and the clocks.
    /// </summary>
    public static partial class Global
    {
        private static Dictionary<string, string> systemParams;

        /// <summary>
        /// When each skill and each kind of goods was last used (ms), by id.
        /// </summary>
        private static Dictionary<int, long> skillCoolDownTicks = new Dictionary<int, long>();
        private static Dictionary<int, long> goodsCoolDownTicks = new Dictionary<int, long>();

        /// <summary>
        /// The BuffMagic parameter once read: by base occupation, pairs of (magic shown, buffer id).
        /// </summary>
        public static Dictionary<int, int[]> BuffMagicDict;

        /// <summary>
        /// The value of a system parameter; empty when there is none.
        /// </summary>
        public static string GetSystemParamByName(string name)
        {
            if (systemParams == null)
            {
                systemParams = LoadTable("Config/SystemParams", "Param", "Name", "Value");
            }
            string value;
            return systemParams.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>
        /// A system parameter as a number; 0 when there is none or it is not one.
        /// </summary>
        public static long GetSystemParamIntByName(string name)
        {
            long value;
            return long.TryParse(StringTrim(GetSystemParamByName(name)), out value) ? value : 0;
        }

        /// <summary>
        /// A system parameter of entries split by entrySeparator, each a list of numbers split by
        /// valueSeparator, keyed by its first number: "0,501,12|1,502,13" gives {0: [501, 12], 1: [502, 13]}.
        /// </summary>
        public static Dictionary<int, int[]> GetSystemParamIntDictByName(string name, char entrySeparator, char valueSeparator)
        {
            Dictionary<int, int[]> dict = new Dictionary<int, int[]>();
            foreach (string entry in StringTrim(GetSystemParamByName(name)).Split(entrySeparator))
            {
                int[] values = String2IntArray(entry, valueSeparator);
                if (values.Length > 0)
                {
                    dict[values[0]] = values[1..];
                }
            }
            return dict;
        }

        public static string StringTrim(string s)
        {
            return s == null ? string.Empty : s.Trim();
        }

        /// <summary>
        /// The number a text holds; 0 when it holds none.
        /// </summary>
        public static int SafeConvertToInt32(string s)
        {
            int value;
            return int.TryParse(StringTrim(s), out value) ? value : 0;
        }

        /// <summary>
        /// The numbers of a text split by separator; empty for an empty text.
        /// </summary>
        public static int[] String2IntArray(string s, char separator)
        {
            s = StringTrim(s);
            if (s.Length == 0)
            {
                return new int[0];
            }
            string[] fields = s.Split(separator);
            int[] values = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                values[i] = SafeConvertToInt32(fields[i]);
            }
            return values;
        }

        /// <summary>
        /// The role's learned skill of that id; null when it has not learned it.
        /// </summary>
        public static SkillData GetSkillDataByID(int skillID)
        {
            List<SkillData> skills = Data.roleData.SkillDataList;
            return skills == null ? null : skills.Find(skill => skill.SkillID == skillID);
        }

        public static string GetSkillNameByID(int skillID)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            return magic == null ? string.Empty : magic.Name;
        }

        /// <summary>
        /// The skill every role of an occupation has: 100, 200, 300 for the base occupations 0, 1, 2.
        /// </summary>
        public static int GetBaseSkillID(int occupation)
        {
            return (CalcOriginalOccupationID(occupation) + 1) * 100;
        }

        /// <summary>
        /// The shared cooldown (ms) that casting the skill starts.
        /// </summary>
        public static float GetSkillPubCDByID(int skillID)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            return magic == null ? 0 : magic.PubCDTime;
        }

        /// <summary>
        /// True while the skill is still cooling down from its last cast.
        /// </summary>
        public static bool SkillCoolDown(int skillID)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            return magic != null && InCoolDown(skillCoolDownTicks, skillID, magic.CDTime);
        }

        /// <summary>
        /// Starts the skill's cooldown now; without restart a cooldown already running is kept.
        /// </summary>
        public static void AddSkillCoolDown(int skillID, bool restart)
        {
            if (restart || !SkillCoolDown(skillID))
            {
                skillCoolDownTicks[skillID] = GetCorrectLocalTime();
            }
        }

        /// <summary>
        /// True while the goods are still cooling down from their last use (goodsCoolDownTicks,
        /// stamped when a use is sent).
        /// </summary>
        public static bool GoodsCoolDown(int goodsID)
        {
            GoodVO goods = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            return goods != null && InCoolDown(goodsCoolDownTicks, goodsID, goods.CDTime);
        }

        private static bool InCoolDown(Dictionary<int, long> lastTicks, int id, int coolDownMs)
        {
            long ticks;
            return lastTicks.TryGetValue(id, out ticks) && GetCorrectLocalTime() - ticks < coolDownMs;
        }

        /// <summary>
        /// How many of the goods the role holds, in all its stacks.
        /// </summary>
        public static int GetTotalGoodsCountByID(int goodsID)
        {
            int total = 0;
            if (Data.roleData.GoodsDataList != null)
            {
                foreach (GoodsData goods in Data.roleData.GoodsDataList)
                {
                    if (goods.GoodsID == goodsID)
                    {
                        total += goods.GCount;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Whether the role is high enough (and, with checkOccupation, of the right occupation) to
        /// use the goods; with hint it says why not.
        /// </summary>
        public static bool CanUseGoods(int goodsID, bool hint = false, bool checkOccupation = false)
        {
            GoodVO goods = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            if (goods == null)
            {
                return false;
            }
            string why = null;
            if (GetUnionLevel() < GetUnionLevel(goods.ToZhuanSheng, goods.ToLevel))
            {
                why = GetLang("Your level is too low to use this.");
            }
            else if (checkOccupation && goods.ToOccupation != -1 && goods.ToOccupation != CalcOriginalOccupationID(Data.roleData.Occupation))
            {
                why = GetLang("Your occupation cannot use this.");
            }
            if (why != null && hint)
            {
                Super.HintMainText(why, 10, 3);
            }
            return why == null;
        }

        /// <summary>
        /// The goods of that database id in the list; null when it is not there.
        /// </summary>
        public static GoodsData GetGoodsDataByDbID(int dbID, List<GoodsData> goodsList)
        {
            return goodsList == null ? null : goodsList.Find(goods => goods.Id == dbID);
        }

        /// <summary>
        /// The 3D model worn with the goods; empty when they change no look.
        /// </summary>
        public static string GetGoods3DResNameByID(int goodsID)
        {
            GoodVO goods = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            return goods == null ? string.Empty : StringTrim(goods.ResName);
        }

        /// <summary>
        /// Rebirths and level as one number (rebirths * 400 + level), for the role or for a need.
        /// </summary>
        public static int GetUnionLevel()
        {
            return GetUnionLevel(Data.roleData.ChangeLifeCount, Data.roleData.Level);
        }

        public static int GetUnionLevel(int zhuanSheng, int level)
        {
            return zhuanSheng * 400 + level;
        }

        /// <summary>
        /// The base occupation (0, 1, 2) an occupation grew from.
        /// </summary>
        public static int CalcOriginalOccupationID(int occupation)
        {
            return occupation % 3;
        }

        public static bool IsAutoFighting()
        {
            return Data.AutoFightData.Fighting;
        }

        /// <summary>
        /// The time in ms, corrected by the server's clock.
        /// </summary>
        public static long GetCorrectLocalTime()
        {
            return TimeManager.GetCorrectLocalTime();
        }

        /// <summary>
        /// Milliseconds since the program started.
        /// </summary>
        public static int GetMyTimer()
        {
            return (int)(UnityEngine.Time.realtimeSinceStartup * 1000);
        }
    }
}
