using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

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

    /// <summary>
    /// Shows the tip of the goods (its name and count) over the UI, in place of the one up.
    /// </summary>
    public static void ShowTip(GIcon icon, TipTypes tipType, GoodsOwnerTypes owner, GoodsData gd)
    {
        GoodVO vo = null == gd ? null : ConfigGoods.GetGoodsXmlNodeByID(gd.GoodsID);
        if (null == vo)
        {
            return;
        }
        if (null == GGoodTipsPart)
        {
            GGoodTipsPart = new GameObject("GGoodTipsPart").AddComponent<UserControl>();
            Super.MainWindowRoot.Children.Add(GGoodTipsPart);
            new GameObject("Title").AddComponent<UILabel>().transform.parent = GGoodTipsPart.transform;
        }
        GGoodTipsPart.transform.Find("Title").GetComponent<UILabel>().text = vo.Title + " x" + gd.GCount;
    }
}
