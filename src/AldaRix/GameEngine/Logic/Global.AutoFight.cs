using System.Text;
using AldaRix.GameEngine.Data;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The auto-fight settings: where they are kept, the pickup flag and the skill auto fight casts.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// Keeps the auto-fight settings for the next time.
        /// </summary>
        public static void SaveAutoFightSettings()
        {
            LocalAutoFightData data = Data.AutoFightData;
            PlayerPrefs.SetInt("AutoFight_SkillID", data.SkillID);
            PlayerPrefs.SetInt("AutoFight_FightRadius", data.FightRadius);
            PlayerPrefs.SetInt("AutoFight_LifeLessThanX", data.LifeLessThanX);
            PlayerPrefs.SetInt("AutoFight_MagicLessThanX", data.MagicLessThanX);
            PlayerPrefs.SetInt("AutoFight_AutoZhaohuanShenshou", data.AutoZhaohuanShenshou ? 1 : 0);
            PlayerPrefs.SetInt("AutoFight_AutoRealive", data.AutoRealive ? 1 : 0);
            PlayerPrefs.SetInt("AutoFight_AutoAntiAttack", data.AutoAntiAttack ? 1 : 0);
            PlayerPrefs.SetInt("AutoFight_AutoGrugNoneEnough", data.AutoGrugNoneEnough ? 1 : 0);
            PlayerPrefs.SetInt("AutoFight_DontAttackBigBoss", data.DontAttackBigBoss ? 1 : 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The pickup filter's ten choices as bits, in the order of the boxes.
        /// </summary>
        public static int GetAutoGetThingsFlag(LocalAutoFightData d)
        {
            bool[] b = { d.Color_Bai, d.Color_Lv, d.Color_Lan, d.Color_Zi, d.BaoShi, d.YuMao, d.YaoPin, d.JinBi, d.MenPiaoCaiLiao, d.QiTaDaoJu };
            int flag = 0;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i]) flag |= 1 << i;
            }
            return flag;
        }

        /// <summary>
        /// True when the role has learned the skill and it is aimed at an enemy (Magics.xml
        /// TargetType 3 or 4), so auto fight can cast it.
        /// </summary>
        public static bool IsAutoFightSkill(int skillID)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            return null != GetSkillDataByID(skillID) && null != magic && (magic.TargetType == 3 || magic.TargetType == 4);
        }

        /// <summary>
        /// A skill for auto fight: the role's default skill when it can be, else its first learned
        /// one that can, else its occupation's base skill.
        /// </summary>
        public static int GetAutoFightSkillID()
        {
            if (IsAutoFightSkill(Data.roleData.DefaultSkillID))
            {
                return Data.roleData.DefaultSkillID;
            }
            if (null != Data.roleData.SkillDataList)
            {
                SkillData skill = Data.roleData.SkillDataList.Find(s => IsAutoFightSkill(s.SkillID));
                if (null != skill)
                {
                    return skill.SkillID;
                }
            }
            return GetBaseSkillID(Data.roleData.Occupation);
        }

        /// <summary>
        /// A skill's icon is named by its magic's ID in Magics.xml; 0 (none) for an unknown skill.
        /// </summary>
        public static int GetSkillIconIDByID(int skillID)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            return null == magic ? 0 : magic.ID;
        }

        public static string GetSkillIconString(int iconID)
        {
            return GetGameResImageString("Images/Magics/" + iconID + ".png");
        }

        /// <summary>
        /// NGUI text of (colour, text) pairs, each text in its colour: ("ffffff", "a", "00ff00", "b")
        /// gives "[ffffff]a[-][00ff00]b[-]".
        /// </summary>
        public static string GetColorStringForNGUIText(params string[] colorsAndTexts)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < colorsAndTexts.Length; i += 2)
            {
                sb.Append('[').Append(colorsAndTexts[i]).Append(']').Append(colorsAndTexts[i + 1]).Append("[-]");
            }
            return sb.ToString();
        }
    }
}
