using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// The tips shown over the UI: the goods tip that is up.
/// </summary>
public static class GTipServiceEx
{
    public static UserControl GGoodTipsPart;

    /// <summary>
    /// Whether tips show only the leader's own bag goods.
    /// </summary>
    public static bool SelfBagOnly;
    private static UnityEngine.GameObject tip;

    /// <summary>
    /// Shows the goods' name and count by its icon, in place of the tip shown before.
    /// </summary>
    public static void ShowTip(GGoodIcon icon, TipTypes type, GoodsOwnerTypes owner, GoodsData gd)
    {
        UnityEngine.Object.Destroy(tip);
        tip = new UnityEngine.GameObject("GoodsTip");
        tip.transform.parent = icon.transform;
        GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(gd.GoodsID);
        tip.AddComponent<UILabel>().text = (null == vo ? string.Empty : vo.Title) + " x" + gd.GCount;
    }
}
