using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The growth fund: once bought, each row's diamonds are claimed at its rebirth and level.
/// </summary>
public class GrowthCapital : UserControl
{
    /// <summary>
    /// A row: Condition is rebirth*100+level, ItemType 1 diamonds, 2 bound diamonds.
    /// </summary>
    public class GrowthCapitalItemInfo
    {
        public int ID, Condition, ItemType, ItemCount, LogicID;
        public bool IsGet;
    }

    public ListBox m_List;
    private readonly List<DJJIJINGItemPfb> items = new List<DJJIJINGItemPfb>();
    private bool bought;

    protected override void InitializeComponent()
    {
        GameInstance.Game.SpriteGetGrowthCapitalPacketCmd();
    }

    /// <summary>
    /// The server's fund: whether it is bought, and its rows.
    /// </summary>
    public void InitData(bool isBuy, List<GrowthCapitalItemInfo> infos)
    {
        bought = isBuy;
        m_List.Clear();
        items.Clear();
        foreach (GrowthCapitalItemInfo info in infos)
        {
            DJJIJINGItemPfb item = U3DUtils.NEW<DJJIJINGItemPfb>();
            m_List.ItemsSource.Add(item);
            item.Init(info, isBuy, items.Count % 2 == 0);
            items.Add(item);
        }
    }

    /// <summary>
    /// A claim's reply: that row is got.
    /// </summary>
    public void OnGetAward(int logicID)
    {
        foreach (DJJIJINGItemPfb item in items)
        {
            item.ChangeBtnState(logicID, true, bought);
        }
    }
}
