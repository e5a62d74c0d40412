using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// An offer of the limited exchange (type 60): the goods it takes and gives, the buys left, and its
/// button that buys it.
/// </summary>
public class JiYouDuiHuanItem : UserControl
{
    public int ID;
    public UISprite bak;
    public GButton m_BtnLingJiang;
    public UILabel m_LblLeft;
    public ListBox m_ListGoods, m_ListAward;
    private int left;

    protected override void InitializeComponent()
    {
        m_BtnLingJiang.MouseLeftButtonUp = (s, e) =>
        {
            if (m_BtnLingJiang.isEnabled)
            {
                GameInstance.Game.SpriteBuyXianShiDuiHuan(60, ID);
            }
        };
    }

    public int leftTimes
    {
        get { return left; }
        set { left = value; m_LblLeft.text = string.Format(Global.GetLanguagesByName("JiYouDuiHuan_Left"), value); }
    }

    /// <summary>
    /// The offer from the config: goods and award are '|'-joined goods of 7 ','-fields.
    /// </summary>
    public void setData(int id, string goods, string award)
    {
        ID = id;
        AddIcons(m_ListGoods, goods);
        AddIcons(m_ListAward, award);
    }

    /// <summary>
    /// The award as the server gives it.
    /// </summary>
    public void setServerGoodsData(GoodsData gd)
    {
        AddIcons(m_ListAward, string.Join(",", gd.GoodsID, gd.GCount, gd.Binding, 0, 0, 0, 0));
    }

    private static void AddIcons(ListBox list, string goods)
    {
        list.Clear();
        foreach (string one in goods.Split('|'))
        {
            list.ItemsSource.Add(Global.CreateGGoodIcon(one.Split(',')));
        }
    }
}
