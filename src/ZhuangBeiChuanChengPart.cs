using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The equipment inheritance window: the role's equipment that can pass its forging on.
/// </summary>
public class ZhuangBeiChuanChengPart : UserControl
{
    private void Start()
    {
        ShowBodyBackground();
    }

    public void InitPartData()
    {
        if (null == Global.Data.roleData.GoodsDataList)
        {
            return;
        }
        foreach (GoodsData goods in Global.Data.roleData.GoodsDataList)
        {
            GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(goods.GoodsID);
            if (null != vo && vo.Categoriy <= 30)
            {
                AddChild<UILabel>("Equip" + goods.Id).text = goods.GoodsID.ToString();
            }
        }
    }
}
