using AldaRix.GameEngine.SilverLight;

/// <summary>
/// One offer row of the exchange shop: what it costs (SourceGoods, SourceGoods2), what it gives
/// (TargetGoods), today's remaining count and its exchange button.
/// </summary>
public class DuiHuanItem : UserControl
{
    public GGoodIcon SourceGoods, SourceGoods2, TargetGoods;
    public UISprite jiaSprite, bak;
    public GButton duihuanBtn;
    public TextBlock xianzhiText;
    public int itemID;
    public int iDayDuiHuanNum;
}
