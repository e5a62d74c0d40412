using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

/// <summary>
/// The golden-egg storage: the goods won by smashing eggs (Global.Data.JinDanGoodsDataList).
/// </summary>
public class ZaDanCangKuPart : CangKuPart
{
    protected override List<GoodsData> Goods
    {
        get { return Global.Data.JinDanGoodsDataList; }
    }

    protected override void RequestGoods()
    {
        GameInstance.Game.SpriteResetJinDanBag();
    }
}
