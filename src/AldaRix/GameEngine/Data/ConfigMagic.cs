/*
 * Loads Config/Magics once, on the first lookup, into a dictionary keyed by ID, and serves every
 * later lookup from it. Each Magic element becomes a MagicsVO. Missing numeric attributes default
 * to 0, except ToOcuupation, DelayDecoration and TargetDecoration, which default to -1. MagicTime
 * and MagicColor stay null when absent.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// The skills and magics of Config/Magics.xml.
    /// </summary>
    public static class ConfigMagic
    {
        private static Dictionary<int, MagicsVO> magics;

        /// <summary>
        /// The magic of that id; null when there is none.
        /// </summary>
        public static MagicsVO GetMagicsXmlNodeByID(int id)
        {
            // The dictionary exists even if the file did not load, so a missing file leaves an
            // empty table and lookups return null without reloading.
            if (magics == null)
            {
                magics = new Dictionary<int, MagicsVO>();
                XElement xml = Global.LoadXml("Config/Magics");
                if (xml != null)
                {
                    foreach (XElement item in xml.Elements("Magic"))
                    {
                        MagicsVO vo = new MagicsVO();
                        // An absent ID attribute makes this conversion throw, so every Magic
                        // element needs one.
                        vo.ID = (int)item.Attribute("ID");
                        vo.Name = (string)item.Attribute("Name");
                        vo.ToOcuupation = (int?)item.Attribute("ToOcuupation") ?? -1;
                        vo.AttackDistance = (int?)item.Attribute("AttackDistance") ?? 0;
                        vo.UseType = (int?)item.Attribute("UseType") ?? 0;
                        vo.TargetType = (int?)item.Attribute("TargetType") ?? 0;
                        vo.MagicType = (int?)item.Attribute("MagicType") ?? 0;
                        vo.DelayDecoToMap = (int?)item.Attribute("DelayDecoToMap") ?? 0;
                        // Kept as the raw attribute text; nothing here splits it into per-level
                        // values.
                        vo.MagicTime = (string)item.Attribute("MagicTime");
                        vo.MagicColor = (string)item.Attribute("MagicColor");
                        vo.DelayDecoration = (int?)item.Attribute("DelayDecoration") ?? -1;
                        vo.TargetDecoration = (int?)item.Attribute("TargetDecoration") ?? -1;
                        vo.CDTime = (int?)item.Attribute("CDTime") ?? 0;
                        vo.PubCDTime = (int?)item.Attribute("PubCDTime") ?? 0;
                        vo.NeedMagicV = (int?)item.Attribute("NeedMagicV") ?? 0;
                        // A duplicate ID replaces the earlier entry, so the later element wins.
                        magics[vo.ID] = vo;
                    }
                }
            }
            MagicsVO magic;
            return magics.TryGetValue(id, out magic) ? magic : null;
        }
    }
}
