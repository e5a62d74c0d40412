using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The guild rules and the config lookups of the guild window.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// The guild funds spent each day to keep the guild (system parameter).
        /// </summary>
        public static int ZhanMengWeiHuXiaoHao
        {
            get { return (int)GetSystemParamIntByName("ZhanMengWeiHuXiaoHao"); }
        }

        /// <summary>
        /// The funds a guild starts with (system parameter).
        /// </summary>
        public static int ZhanMengChuShiZiJin
        {
            get { return (int)GetSystemParamIntByName("ZhanMengChuShiZiJin"); }
        }

        /// <summary>
        /// The level a role needs to found a guild or take a guild rank (system parameter).
        /// </summary>
        public static int CreateBangHuiNeedLevel
        {
            get { return (int)GetSystemParamIntByName("CreateBangHuiNeedLevel"); }
        }

        public static bool IsBangHuiLeader(RoleData roleData, BangHuiDetailData bangHuiDetailData)
        {
            return null != bangHuiDetailData && bangHuiDetailData.BZRoleID == roleData.RoleID;
        }

        /// <summary>
        /// The guild rank of a role (0 member, 1 leader, 2 deputy, 3 and 4 generals) from the
        /// guild's details.
        /// </summary>
        public static int GetBangHuiZhiWuByRoleID(int roleID, BangHuiDetailData bangHuiDetailData)
        {
            if (null == bangHuiDetailData)
            {
                return 0;
            }
            if (bangHuiDetailData.BZRoleID == roleID)
            {
                return 1;
            }
            BangHuiMemberData mgr = null == bangHuiDetailData.MgrItemList ? null : bangHuiDetailData.MgrItemList.Find(m => m.RoleID == roleID);
            return null == mgr ? 0 : mgr.BHZhiwu;
        }

        public static int GetBangHuiZhiWuByRoleID(RoleData roleData, BangHuiDetailData bangHuiDetailData)
        {
            return GetBangHuiZhiWuByRoleID(roleData.RoleID, bangHuiDetailData);
        }

        /// <summary>
        /// A role's name as lists show it; roles of every zone show by their name.
        /// </summary>
        public static string FormatRoleName(int zoneID, string roleName)
        {
            return roleName;
        }

        /// <summary>
        /// Whether the text holds a forbidden word (Config/FilterWords.xml).
        /// </summary>
        public static bool IncludeReplaceFilterFileds(string text)
        {
            return WordsFilterMgr.Words.Any(w => text.IndexOf(w, System.StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static int GMin(int a, int b)
        {
            return a < b ? a : b;
        }

        /// <summary>
        /// A config file of the Resources folder by its game path ("Config/X.Xml"); null when it is
        /// not there.
        /// </summary>
        public static XElement GetGameResXml(string path)
        {
            return LoadXml(Path.ChangeExtension(path, null));
        }

        /// <summary>
        /// The children of that name ("*" every child); null for no element.
        /// </summary>
        public static List<XElement> GetXElementList(XElement xml, string name)
        {
            if (null == xml)
            {
                return null;
            }
            return ("*" == name ? xml.Elements() : xml.Elements(name)).ToList();
        }

        public static int GetXElementAttributeInt(XElement xml, string name)
        {
            int value;
            return int.TryParse((string)xml.Attribute(name), out value) ? value : 0;
        }

        public static string GetXElementAttributeStr(XElement xml, string name)
        {
            return (string)xml.Attribute(name) ?? string.Empty;
        }
    }
}
