using AldaRix.GameEngine.Data;
using Server.Data;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// What the text of a goods icon shows: nothing more than the count, or the strengthening.
    /// </summary>
    public enum IconTextTypes
    {
        None,
        Qianghua,
    }

    /// <summary>
    /// The images and texts of goods icons.
    /// </summary>
    public static partial class Super
    {
        /// <summary>
        /// The icon code of the goods: its image is named after its id; null for no goods.
        /// </summary>
        public static string GetIconCode(GoodVO vo)
        {
            return null == vo ? null : vo.ID.ToString();
        }

        public static string GetIconCode(int goodsID)
        {
            return GetIconCode(ConfigGoods.GetGoodsXmlNodeByID(goodsID));
        }

        /// <summary>
        /// The goods image of the icon code under the given root; null for no icon code.
        /// </summary>
        public static string GetGoodsImageURLFromIconCode(string iconCode, string root = "NetImages/GameRes/")
        {
            return string.IsNullOrEmpty(iconCode) ? null : root + "Images/Goods/" + iconCode + ".png";
        }

        /// <summary>
        /// Shows the count of the goods on its icon (none for one), and marks it with the red back
        /// image when the leader cannot use it. The goods data holds no strengthening, so
        /// IconTextTypes.Qianghua shows the count as well.
        /// </summary>
        public static void InitGoodsGIcon(GGoodIcon icon, GoodsData gd, bool canUse, IconTextTypes type = IconTextTypes.None)
        {
            icon.SText = gd.GCount > 1 ? gd.GCount.ToString() : string.Empty;
            icon.BackSpriteName1 = canUse ? string.Empty : "bagGrid_red";
        }
    }
}
