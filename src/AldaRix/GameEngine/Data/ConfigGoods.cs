/*
 * Loads Config/Goods once, on the first lookup, into a dictionary keyed by ID, and answers every
 * later lookup from that dictionary. Each Item element becomes a GoodVO. Missing numeric
 * attributes default to 0, except ToOccupation, which defaults to -1. Missing text attributes stay
 * null.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// The kinds of goods of Config/Goods.xml.
    /// </summary>
    public static class ConfigGoods
    {
        private static Dictionary<int, GoodVO> goods;

        /// <summary>
        /// The goods of that id; null when there is none.
        /// </summary>
        public static GoodVO GetGoodsXmlNodeByID(int id)
        {
            // The dictionary is created even when the XML fails to load, so an absent file gives
            // an empty table and every lookup then returns null without trying to load again.
            if (goods == null)
            {
                goods = new Dictionary<int, GoodVO>();
                XElement xml = Global.LoadXml("Config/Goods");
                if (xml != null)
                {
                    foreach (XElement item in xml.Elements("Item"))
                    {
                        GoodVO vo = new GoodVO();
                        // The explicit int conversion throws when the ID attribute is absent, so
                        // every Item must carry one.
                        vo.ID = (int)item.Attribute("ID");
                        vo.Categoriy = (int?)item.Attribute("Categoriy") ?? 0;
                        vo.ToZhuanSheng = (int?)item.Attribute("ToZhuanSheng") ?? 0;
                        vo.ToLevel = (int?)item.Attribute("ToLevel") ?? 0;
                        vo.ToOccupation = (int?)item.Attribute("ToOccupation") ?? -1;
                        vo.CDTime = (int?)item.Attribute("CDTime") ?? 0;
                        vo.ResName = (string)item.Attribute("ResName");
                        vo.Title = (string)item.Attribute("Title");
                        vo.Effect = (string)item.Attribute("Effect");
                        vo.PetHigh = (int?)item.Attribute("PetHigh") ?? 0;
                        vo.SuitID = (int?)item.Attribute("SuitID") ?? 0;
                        // A repeated ID overwrites the earlier item, so the last one in the file
                        // wins.
                        goods[vo.ID] = vo;
                    }
                }
            }
            GoodVO vo2;
            return goods.TryGetValue(id, out vo2) ? vo2 : null;
        }
    }
}
