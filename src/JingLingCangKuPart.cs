using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

/// <summary>
/// The pet storage: the pets and pet goods kept (Global.Data.JingLingGoodsDataList).
/// </summary>
public class JingLingCangKuPart : CangKuPart
{
    protected override List<GoodsData> Goods
    {
        get { return Global.Data.JingLingGoodsDataList; }
    }

    protected override void RequestGoods()
    {
        GameInstance.Game.SpriteResetJingLingBag();
    }
}
