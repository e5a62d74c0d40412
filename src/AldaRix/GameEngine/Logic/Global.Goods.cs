using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AldaRix.GameEngine.Data;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The goods lookups of the activity panels: config children, bag space, display-only goods.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// The grids of the bag.
        /// </summary>
        public const int BaoGuoGridNum = 100;

        /// <summary>
        /// The first child of that name; null when there is none.
        /// </summary>
        public static XElement GetXElement(XElement xml, string name)
        {
            return null == xml ? null : xml.Element(name);
        }

        /// <summary>
        /// The first child (with deep, the first element below at any depth) of that name whose
        /// attribute has that value; null when there is none.
        /// </summary>
        public static XElement GetXElement(XElement xml, string name, string attrName, string attrValue, bool deep)
        {
            if (null == xml)
            {
                return null;
            }
            IEnumerable<XElement> list = deep ? xml.Descendants(name) : xml.Elements(name);
            return list.FirstOrDefault(x => (string)x.Attribute(attrName) == attrValue);
        }

        /// <summary>
        /// The free grids of the bag: its grids less the stacks kept in it and not worn.
        /// </summary>
        public static int GetBaoGuoSpaceCount()
        {
            List<GoodsData> list = Data.roleData.GoodsDataList;
            int used = null == list ? 0 : list.Count(g => g.Site == 0 && g.Using <= 0);
            return BaoGuoGridNum - used;
        }

        /// <summary>
        /// Goods data made only to be shown (a reward), owned by nobody; null for goods that are
        /// not in the config. Only the goods, count, binding and site are kept: the goods data
        /// holds no strengthening, addition, excellence or luck, nor props and times.
        /// </summary>
        public static GoodsData GetDummyGoodsDataGCD(int goodsID, int forgeLevel = 0, int appendLevel = 0, int excellenceInfo = 0,
            int lucky = 0, int binding = 0, int gcount = 1, int site = 0, string props = null,
            string startTime = "1900-01-01 12:00:00", string endTime = "1900-01-01 12:00:00")
        {
            if (null == ConfigGoods.GetGoodsXmlNodeByID(goodsID))
            {
                return null;
            }
            GoodsData gd = new GoodsData();
            gd.Id = -1;
            gd.GoodsID = goodsID;
            gd.GCount = gcount;
            gd.Binding = binding;
            gd.Site = site;
            return gd;
        }

        /// <summary>
        /// The base occupation the goods is for (-1 any, also for goods not in the config).
        /// </summary>
        public static int GetGoodsOccByID(int goodsID)
        {
            GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            return null == vo ? -1 : vo.ToOccupation;
        }

        /// <summary>
        /// Fills GData.RoleUsingGoodsDataList anew with the goods the leader wears, by their id,
        /// and returns it.
        /// </summary>
        public static Dictionary<int, GoodsData> GetUsingGoodsDataList()
        {
            Dictionary<int, GoodsData> dict = Data.RoleUsingGoodsDataList;
            dict.Clear();
            foreach (GoodsData gd in Data.roleData.GoodsDataList ?? new List<GoodsData>())
            {
                if (gd.Using > 0)
                {
                    dict[gd.Id] = gd;
                }
            }
            return dict;
        }
    }

    public partial class GData
    {
        /// <summary>
        /// The goods the leader wears, by their id (filled by Global.GetUsingGoodsDataList).
        /// </summary>
        public Dictionary<int, GoodsData> RoleUsingGoodsDataList = new Dictionary<int, GoodsData>();
    }
}
