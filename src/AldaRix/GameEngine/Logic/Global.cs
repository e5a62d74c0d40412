using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.Drawing;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The game's state, its settings and language table, and the rules that many parts share.
    /// </summary>
    public static partial class Global
    {
        public static GData Data = new GData();

        /// <summary>
        /// A transport asked to go straight to PosTarget_Goto.
        /// </summary>
        public static bool isImmediately_To;

        public static Point PosTarget_Goto;

        private static Dictionary<string, string> languages;

        private static Dictionary<string, string> fuBenTypes;

        /// <summary>
        /// Loads an XML file of the Resources folder; null when it is not there.
        /// </summary>
        public static XElement LoadXml(string path)
        {
            TextAsset asset = Resources.Load<TextAsset>(path);
            return asset == null ? null : XElement.Parse(asset.text);
        }

        /// <summary>
        /// The key and value attributes of each element of an XML file of the Resources folder.
        /// </summary>
        private static Dictionary<string, string> LoadTable(string path, string element, string key, string value)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            XElement xml = LoadXml(path);
            if (xml != null)
            {
                foreach (XElement item in xml.Elements(element))
                {
                    table[(string)item.Attribute(key)] = (string)item.Attribute(value);
                }
            }
            return table;
        }

        /// <summary>
        /// The text of a language entry (Config/Language.xml); the name itself when there is none.
        /// </summary>
        public static string GetLanguagesByName(string name)
        {
            if (languages == null)
            {
                languages = LoadTable("Config/Language", "Item", "Name", "Value");
            }
            string text;
            return languages.TryGetValue(name, out text) ? text : name;
        }

        /// <summary>
        /// Text in the game's language; the texts here are written in it already.
        /// </summary>
        public static string GetLang(string text)
        {
            return text;
        }

        /// <summary>
        /// The dungeon type of a map (Config/FuBen.xml), int.MaxValue for a map that is not a dungeon.
        /// </summary>
        public static int GetCurrentFuBenType(int mapCode, bool includeCopyMap)
        {
            if (fuBenTypes == null)
            {
                fuBenTypes = LoadTable("Config/FuBen", "FuBen", "MapCode", "Type");
            }
            string type;
            return fuBenTypes.TryGetValue(mapCode.ToString(), out type) ? int.Parse(type) : int.MaxValue;
        }

        /// <summary>
        /// Counts a player action for the game's statistics; they go to the log.
        /// </summary>
        public static void SendEvent(string eventID, string eventName)
        {
            Debug.Log("event " + eventID + " " + eventName);
        }
    }
}
