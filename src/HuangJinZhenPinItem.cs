/*
 * A single reward row holds its id, threshold amount, icon list and state widgets, and forwards a
 * click on btnLingQu, with its id, to whichever DPSelectedItem handler the owner last assigned.
 */
using AldaRix.GameFramework.Logic;
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;

public class HuangJinZhenPinItem : UserControl
{
    public GButton btnLingQu;
    public UISprite yiLingQuSprit;
    public UILabel tiaoJianlabel;

    /// <summary>
    /// 奖励道具容器。
    /// </summary>
    public ListBox listBox;

    public UISprite bak;

    public int id;
    public int money;


    /// <summary>
    /// 奖励道具容器。
    /// </summary>
    public ObservableCollection ItemCollection;

    public DPSelectedItemEventHandler DPSelectedItem;

    public HuangJinZhenPinItem() : base()
    {
    }

    protected override void InitializeComponent()
    {
        if (btnLingQu != null)
        {
            btnLingQu.MouseLeftButtonUp = (s, e) =>
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = id });
            };
        }
    }
}
