using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

/// <summary>
/// The equipment refining window: the strengthening window's list and rules, refining instead, and
/// the goods the refining needs with how many the role holds.
/// </summary>
public class SubForgePart : ForgePart
{
    protected override void Forge(int goodsDbID)
    {
        GameInstance.Game.SpriteQuickEquipForge(goodsDbID);
    }

    /// <summary>
    /// Shows the needed goods; -1 shows none.
    /// </summary>
    public void SetNeedGoodsIcon(int goodsID)
    {
        if (goodsID != -1)
        {
            AddChild<UISprite>("NeedGoodsIcon").spriteName = goodsID.ToString();
            AddChild<UILabel>("NeedGoodsNum").text = Global.GetTotalGoodsCountByID(goodsID).ToString();
        }
    }
}
