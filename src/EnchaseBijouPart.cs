using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Gem inlay: the bag's goods, the equipment and the gems to set in it
/// (Global.Data.roleData.GoodsDataList).
/// </summary>
public class EnchaseBijouPart : UserControl
{
    public void InitPartData()
    {
        Global.ShowTextList(this, "Goods", Global.GetGoodsTexts(Global.Data.roleData.GoodsDataList));
    }
}
