using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What the interface asks of the game: the screen, image addresses, names and levels as shown.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// The main window: the screen the interface is laid out on.
        /// </summary>
        public static class GlobalMainWindow
        {
            public static double ActualWidth { get { return Screen.width; } }
            public static double ActualHeight { get { return Screen.height; } }
        }

        /// <summary>
        /// The camera that draws decorations over the interface (a skipped story's picture).
        /// </summary>
        public static Camera DecorationUICamera;

        public static readonly EventDispatcher GlobalEventDispatcher = new EventDispatcher();

        public static string GetGameResImageURL(string path)
        {
            return "NetImages/GameRes/" + path;
        }

        public static string GetGameResImage(string path)
        {
            return GetGameResImageURL(path);
        }

        public static string GetGameResImageString(string path)
        {
            return GetGameResImageURL(path);
        }

        public static void ArrayRemove<T>(List<T> list, T item)
        {
            list.Remove(item);
        }

        /// <summary>
        /// The game's own cursor comes back.
        /// </summary>
        public static void SetGlobalGameCursor()
        {
            Data.GameCursorImageID = 0;
        }

        private static string MapAttribute(int mapCode, string name)
        {
            XElement map = LoadXml("Map/" + mapCode);
            return null == map ? null : (string)map.Attribute(name);
        }

        /// <summary>
        /// Auto fight is allowed on a map unless its file says AutoFight="0".
        /// </summary>
        public static bool CanMapAutoFight(int mapCode)
        {
            return MapAttribute(mapCode, "AutoFight") != "0";
        }

        public static string GetMapNameByCode(int mapCode, bool withLine)
        {
            return MapAttribute(mapCode, "Name") ?? mapCode.ToString();
        }

        public static int GetMapPicCodeByCode(int mapCode)
        {
            string picCode = MapAttribute(mapCode, "PicCode");
            return null == picCode ? mapCode : SafeConvertToInt32(picCode);
        }

        /// <summary>
        /// The level as shown: with the rebirths before it when there are any.
        /// </summary>
        public static string FormatRoleLevel(RoleData roleData)
        {
            return FormatRoleLevel(roleData.ChangeLifeCount, roleData.Level);
        }

        public static string FormatRoleLevel(RoleDataMini roleData)
        {
            return FormatRoleLevel(roleData.ChangeLifeCount, roleData.Level);
        }

        private static string FormatRoleLevel(int changeLifeCount, int level)
        {
            return changeLifeCount > 0 ? StringUtil.substitute(GetLang("{0}转{1}级"), changeLifeCount, level) : StringUtil.substitute(GetLang("{0}级"), level);
        }

        public static string FormatRoleName(RoleData roleData)
        {
            return roleData.RoleName;
        }

        public static string FormatRoleName(RoleDataMini roleData)
        {
            return roleData.RoleName;
        }

        public static string FormatShowName(RoleDataMini roleData)
        {
            return roleData.RoleName;
        }

        /// <summary>
        /// Keeps the player's settings for the next time.
        /// </summary>
        public static void SaveSystemSettings()
        {
            PlayerPrefs.SetInt("SysSetting_CloseGameMusic", Data.SysSetting.CloseGameMusic ? 1 : 0);
            PlayerPrefs.SetInt("SysSetting_HideOtherRoles", Data.SysSetting.HideOtherRoles ? 1 : 0);
            PlayerPrefs.SetInt("SysSetting_ShowGoodsPackName", Data.SysSetting.ShowGoodsPackName ? 1 : 0);
            PlayerPrefs.Save();
        }

        public static int GetVIPLeve()
        {
            return Data.roleData.VIPLevel;
        }
    }
}
