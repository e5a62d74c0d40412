using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The settings, servers and scene objects of the login.
    /// </summary>
    public static partial class Global
    {
        private static XElement netVersionXML;

        /// <summary>
        /// The network settings (NetVersion.xml): the addresses of the platform, the login mode, the version.
        /// </summary>
        public static XElement NetVersionXML
        {
            get { return netVersionXML ?? (netVersionXML = LoadXml("NetVersion")); }
        }

        /// <summary>
        /// The attribute of a setting; empty when it is not there.
        /// </summary>
        public static string ReadXmlConfigStr(XElement xml, string name, string attribute)
        {
            XElement item = xml == null ? null : xml.Element(name);
            XAttribute value = item == null ? null : item.Attribute(attribute);
            return value == null ? string.Empty : value.Value;
        }

        public static string ServerListURL
        {
            get { return ReadXmlConfigStr(NetVersionXML, "ServerList_Address", "value"); }
        }

        /// <summary>
        /// "0" when the player logs in with an account of the game; else a platform logs in for him.
        /// </summary>
        public static string GetLoginMode()
        {
            return ReadXmlConfigStr(NetVersionXML, "LoginMode", "value");
        }

        public static long GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static void SaveBytesToFile(string path, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        public static string StringReplaceAll(string s, string oldValue, string newValue)
        {
            return s == null ? string.Empty : s.Replace(oldValue, newValue);
        }

        /// <summary>
        /// The server to offer when the list names none: the newest open one (highest order), else the first.
        /// </summary>
        public static ServerInfoVO GetDefaultRecommandServer(XuanFuServerData serverData)
        {
            ServerInfoVO best = null;
            foreach (ServerInfoVO info in serverData.ServerInfos)
            {
                if (info.nStatus != 4 && (best == null || info.nServerOrder > best.nServerOrder))
                {
                    best = info;
                }
            }
            if (best == null && serverData.ServerInfos.Count > 0)
            {
                best = serverData.ServerInfos[0];
            }
            return best;
        }

        public static ServerInfoVO GetServerInfoById(XuanFuServerData serverData, int serverID)
        {
            return serverData.ServerInfos.Find(info => info.nServerID == serverID);
        }

        /// <summary>
        /// The skeleton of an occupation (Config/Occupation.xml).
        /// </summary>
        public static string GetSkeletonNameByOccupation(int occupation)
        {
            XElement xml = LoadXml("Config/Occupation");
            if (xml != null)
            {
                foreach (XElement item in xml.Elements("Occupation"))
                {
                    if ((int)item.Attribute("ID") == occupation)
                    {
                        return (string)item.Attribute("Skeleton");
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The server chosen at login.
        /// </summary>
        public static string LoginSeverUrl;
        public static int ServerId;
        public static string ServerName;
        public static int chargeUrl;

        /// <summary>
        /// The start parameters of a platform login.
        /// </summary>
        public static Dictionary<string, string> RootParams = new Dictionary<string, string>();

        public static Canvas MainStage;
        public static Camera MainCamera;
        public static AudioListener AudioListener43D;
        public static AudioListener AudioListener4UI;
        public static BackgroundAudio BackgroundAudio43D;
        public static BackgroundAudio BackgroundAudio4UI;
        public static bool GlobalLightEnabled = true;

        public static AssetBundle Login3DBakMapLoader;
        public static AssetBundle RoleCreate3DBakMapLoader;
        public static AssetBundle RoleSel3DBakMapLoader;
        public static WWW RoleCreate3DBakMapWWW;
        public static WWW RoleSel3DBakMapWWW;
    }
}
