using System.Linq;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A one-click window: the equipment in the bag (goods of category 0 to 30) that it would act on;
/// Cancel raises ID 0.
/// </summary>
public abstract class YijianPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("Cancel", 0);
    }

    public void InitPartData()
    {
        var bag = Global.Data.roleData.GoodsDataList;
        Global.ShowTextList(this, "Goods", Global.GetGoodsTexts(null == bag ? null : bag.Where(goods =>
        {
            GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(goods.GoodsID);
            return null != vo && vo.Categoriy <= 30;
        }).ToList()));
    }
}
