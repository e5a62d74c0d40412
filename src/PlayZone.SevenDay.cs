/*
 * Opens four modal windows over the HUD (seven-day goals, closed-beta rewards, combat-power guide
 * and wings) from buttons wired on the bottom menu. Each window has a window field and a part
 * field. Its Show method returns at once while the window field is set, otherwise it builds the
 * part and hands it to a shared builder that frames it and adds it to Root. Every close, from the
 * frame's close button or from the part's selection event where one is wired, goes through the
 * matching Close method, which clears both fields so the next Show builds afresh.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// The windows of the seven-day goals, the closed-beta rewards, the combat-power guide and the
/// wings preview, opened from the bottom menu's buttons.
/// </summary>
public partial class PlayZone
{
    protected GChildWindow SevenDayWindow, FengceHaoLiWindow, TiShengZhanLiWindow, RoleShiZhuangWindow;
    internal SevenDayPart sevenDayPart;
    internal FengceHaoLiPart fengceHaoLiPart;
    internal TiShengZhanLiPart tiShengZhanLiPart;
    internal RoleShiZhuangPart roleShiZhuangPart;

    /// <summary>
    /// The bottom menu's buttons of the four windows.
    /// </summary>
    private void InitSevenDayButtons()
    {
        // Each of the four names must be found under BottomMenu, since FindName's result is used
        // without a null check.
        BottomMenu.FindName("SevenDayBtn").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => ShowSevenDayWindow();
        BottomMenu.FindName("FengceBtn").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => ShowFengceHaoLiWindow();
        BottomMenu.FindName("BianQiangBtn").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => ShowTiShengZhanLiWindow();
        BottomMenu.FindName("ChiBangBtn").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => ShowRoleShiZhuangWindow();
    }

    /// <summary>
    /// A framed window over the HUD holding the part; its close button calls close.
    /// </summary>
    private GChildWindow NewSevenDayAreaWindow(string title, UserControl part, Action close)
    {
        GChildWindow window = U3DUtils.NEW<GChildWindow>();
        window.Modal = true;
        window.IsWindow = true;
        InitChildWindow(window, Global.GetLang(title));
        // The frame's close button runs the owner's Close method, so the window and part fields
        // are cleared the same way as for any other close.
        window.ChildWindowClose = delegate(object s, EventArgs e)
        {
            close();
            return true;
        };
        Root.Children.Add(window);
        window.SetContent(window.BodyPresenter, part, 9, 0, true);
        return window;
    }

    /// <summary>
    /// Takes the field by ref so the caller's own field becomes null, which lets its Show method
    /// build a new window later; a null field is left alone, so closing twice does nothing.
    /// </summary>
    private void CloseSevenDayAreaWindow(ref GChildWindow window)
    {
        if (null != window)
        {
            window.Visibility = false;
            CloseChildWindow(window);
            window = null;
        }
    }

    public void ShowSevenDayWindow()
    {
        // An open window is kept as it is, so repeated clicks never stack a second copy.
        if (null != SevenDayWindow)
        {
            return;
        }
        // The part's prefab holds its seven day tabs and their red dots: made here before it
        // builds itself.
        GameObject go = new GameObject("SevenDayPart");
        // While the object is inactive, the added part's Awake is held back until SetActive(true),
        // after its tab and tip lists are filled.
        go.SetActive(false);
        sevenDayPart = go.AddComponent<SevenDayPart>();
        // i runs 1 to 7, so Day1 sits at TabList[0] and Tip7 at activityIconTips[6].
        for (int i = 1; i <= 7; i++)
        {
            GameObject tab = new GameObject("Day" + i);
            tab.transform.parent = go.transform;
            sevenDayPart.TabList.Add(tab.AddComponent<GButton>());
            sevenDayPart.activityIconTips.Add(new GameObject("Tip" + i));
        }
        go.SetActive(true);
        sevenDayPart.DPSelectedItem = (s, e) => CloseSevenDayWindow();
        SevenDayWindow = NewSevenDayAreaWindow("Seven-day goals", sevenDayPart, CloseSevenDayWindow);
    }

    public void CloseSevenDayWindow()
    {
        CloseSevenDayAreaWindow(ref SevenDayWindow);
        // The part is dropped only after its window has closed.
        sevenDayPart = null;
    }

    public void ShowFengceHaoLiWindow()
    {
        if (null != FengceHaoLiWindow)
        {
            return;
        }
        fengceHaoLiPart = U3DUtils.NEW<FengceHaoLiPart>();
        fengceHaoLiPart.initDate(1);
        fengceHaoLiPart.initDate(2);
        FengceHaoLiWindow = NewSevenDayAreaWindow("Closed-beta rewards", fengceHaoLiPart, CloseFengceHaoLiWindow);
    }

    public void CloseFengceHaoLiWindow()
    {
        CloseSevenDayAreaWindow(ref FengceHaoLiWindow);
        fengceHaoLiPart = null;
    }

    public void ShowTiShengZhanLiWindow()
    {
        if (null != TiShengZhanLiWindow)
        {
            return;
        }
        tiShengZhanLiPart = U3DUtils.NEW<TiShengZhanLiPart>();
        // A row's button goes to its area (LinkID): the guide closes for it.
        tiShengZhanLiPart.DPSelectedItem = (s, e) => CloseTiShengZhanLiWindow();
        TiShengZhanLiWindow = NewSevenDayAreaWindow("Improve combat power", tiShengZhanLiPart, CloseTiShengZhanLiWindow);
    }

    public void CloseTiShengZhanLiWindow()
    {
        CloseSevenDayAreaWindow(ref TiShengZhanLiWindow);
        tiShengZhanLiPart = null;
    }

    public void ShowRoleShiZhuangWindow()
    {
        if (null != RoleShiZhuangWindow)
        {
            return;
        }
        roleShiZhuangPart = U3DUtils.NEW<RoleShiZhuangPart>();
        RoleShiZhuangWindow = NewSevenDayAreaWindow("Wings", roleShiZhuangPart, CloseRoleShiZhuangWindow);
    }

    public void CloseRoleShiZhuangWindow()
    {
        if (null != roleShiZhuangPart)
        {
            // The part's panels are torn down before its window closes; with no part, only the
            // window is closed.
            roleShiZhuangPart.Destroy_AllPanel();
        }
        CloseSevenDayAreaWindow(ref RoleShiZhuangWindow);
        roleShiZhuangPart = null;
    }
}
