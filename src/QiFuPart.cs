using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The blessing panel: the icons of the bag's goods the role can use at its level.
/// </summary>
public class QiFuPart : UserControl
{
    /// <summary>
    /// The blessing gifts' part inside the panel.
    /// </summary>
    public UserControl QiFuGiftsPart;

    public void showPanel()
    {
        Visibility = true;
    }

    public void hidePanel()
    {
        Visibility = false;
    }

    /// <summary>
    /// Shows the icons again, for the role's level now.
    /// </summary>
    public void RefreshGoodIcons()
    {
        var bag = Global.Data.roleData.GoodsDataList;
        Global.ShowTextList(this, "GoodIcons", Global.GetGoodsTexts(null == bag ? null : bag.Where(goods => Global.CanUseGoods(goods.GoodsID)).ToList()));
    }
}
