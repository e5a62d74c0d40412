using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// The icon of a reward's goods from its fields: id, count, binding, forge, zhuijia, lucky, zhuoyue.
        /// </summary>
        public static GGoodIcon CreateGGoodIcon(string[] fields)
        {
            int[] f = new int[7];
            for (int i = 0; i < fields.Length && i < 7; i++)
            {
                int.TryParse(fields[i], out f[i]);
            }
            GoodsData gd = GetDummyGoodsDataGCD(f[0], f[3], f[4], f[6], f[5], f[2], f[1]);
            GGoodIcon icon = U3DUtils.NEW<GGoodIcon>();
            icon.GoodsID = f[0];
            icon.ItemObject = gd;
            icon.BodyURL = new AldaRix.GameEngine.SilverLight.ImageURL(AldaRix.GameFramework.Logic.Super.GetGoodsImageURLFromIconCode(AldaRix.GameFramework.Logic.Super.GetIconCode(f[0])));
            icon.SecondText.text = f[1].ToString();
            return icon;
        }

        public static int GMax(int a, int b)
        {
            return a > b ? a : b;
        }

        /// <summary>
        /// The number in the format ("00" two digits).
        /// </summary>
        public static string FormatStr(string format, int value)
        {
            return value.ToString(format);
        }

        /// <summary>
        /// A config XML of the game's resources (kept apart from the patched ones).
        /// </summary>
        public static System.Xml.Linq.XElement GetIsolateResXml(string path)
        {
            return GetGameResXml(path);
        }

        public static float GetXElementAttributeFloat(System.Xml.Linq.XElement xml, string name)
        {
            float value;
            return float.TryParse((string)xml.Attribute(name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        /// <summary>
        /// The goods' name from the config; empty for goods it does not have.
        /// </summary>
        public static string GetGoodsNameByID(int goodsID, bool colored)
        {
            AldaRix.GameEngine.Data.GoodVO vo = AldaRix.GameEngine.Data.ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            return null == vo ? string.Empty : vo.Title;
        }
    }
}
