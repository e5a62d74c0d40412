using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The limited-time activity window: a tab button per activity; the chosen tab's part shows (one at
/// a time) and takes its replies as Current.
/// </summary>
public class XianShiHuoDongPart : UserControl
{
    /// <summary>
    /// The tabs: big wheel, single top-up (58), cumulative top-up (61), limited exchange (60),
    /// investment plan, growth fund.
    /// </summary>
    public static readonly string[] Tabs = { "DaZhuanPanTab", "DanBiTab", "LeiJiTab", "DuiHuanTab", "TouZiTab", "JiJinTab" };

    public UserControl Current;

    protected override void InitializeComponent()
    {
        for (int i = 0; i < Tabs.Length; i++)
        {
            int tab = i;
            AddChild<GButton>(Tabs[i]).MouseLeftButtonUp = (s, e) => ShowTab(tab);
        }
    }

    public void ShowTab(int tab)
    {
        if (null != Current)
        {
            Object.Destroy(Current.gameObject);
        }
        GameObject go = new GameObject(Tabs[tab].Replace("Tab", "Part"));
        go.SetActive(false);
        go.transform.parent = transform;
        switch (tab)
        {
            case 0:
                HuoDongDaZhuanPan wheel = go.AddComponent<HuoDongDaZhuanPan>();
                // The prefab's slot rows: a count label and an image each.
                for (int i = 0; i < 8; i++)
                {
                    wheel.m_DaZhuanPanItemList[i] = new HuoDongDaZhuanPan.DaZhuanPanItem { m_Count = AddTo<UILabel>(wheel.m_ItemTurntableSP, "Count" + i), m_NetImg = AddTo<ShowNetImage>(wheel.m_ItemTurntableSP, "Item" + i) };
                    wheel.m_DaZhuanPanRateList[i] = new HuoDongDaZhuanPan.DaZhuanPanRate { m_Sprite = AddTo<UISprite>(wheel.m_MultiplyingPowerSP, "Rate" + i) };
                }
                Current = wheel;
                break;
            case 1: Current = go.AddComponent<HuangJinZhenPin>(); break;
            case 2: Current = go.AddComponent<OverlayPayPart>(); break;
            case 3: Current = go.AddComponent<JiYouDuiHuan>(); break;
            case 4: Current = go.AddComponent<inverstmentplan>(); break;
            default: Current = go.AddComponent<GrowthCapital>(); break;
        }
        go.SetActive(true);
        if (0 == tab)
        {
            AldaRix.GameEngine.Network.GameInstance.Game.SpriteQueryDaZhuanPan();
        }
    }

    private static T AddTo<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }
}
