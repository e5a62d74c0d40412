using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Pet summoning: the icons of the pet storage's goods the role can use at its level.
/// </summary>
public class JingLingZhaoHuanPart : UserControl
{
    /// <summary>
    /// Shows the icons again, for the role's level now.
    /// </summary>
    public void RefreshGoodIcons()
    {
        var pets = Global.Data.JingLingGoodsDataList;
        Global.ShowTextList(this, "GoodIcons", Global.GetGoodsTexts(null == pets ? null : pets.Where(goods => Global.CanUseGoods(goods.GoodsID)).ToList()));
    }
}
