using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The top-right activity icons' per-frame work and the windows they open, and the ranking and
/// function-icon windows' fields.
/// </summary>
public partial class PlayZone
{
    /// <summary>
    /// The activity window's page of the feedback activities (page 0 is the new-server gifts).
    /// </summary>
    private const int HuiKuiHuodongPage = 1;

    protected GChildWindow TopListWindow, GongnengIconWindow, ZaDanWindow, GiftBagsWindow, DengluDaliWindow, HuoDongWindow;
    protected GongnengIconPart gongnengIconPart;
    protected ZaDanPart zaDanPart;
    protected GiftBagsPart giftBagsPart;
    protected DengluDaliPart dengluDaliPart;
    protected HuoDongPart huoDongPart;

    /// <summary>
    /// Each frame: the activity icons show or hide by their rules (each checks once in 10 seconds).
    /// </summary>
    public void ProcessActivityIcons()
    {
        ProcessChongzhiFanliIcon();
        ProcessWeiDuanHaoLiIcon();
        ProcessBaoKuIcon();
        ProcessBigAwardGiftIcon();
        ProcessSongLiGiftIcon();
        ProcessDengluDaliIcon();
        ProcessXinQuDaLiIcon();
        ProcessJieRiIcons();
    }

    protected bool IsChongzhiFanliWindow() { return null != ChongzhiFanliWindow; }
    protected bool IsWeiDuanHaoLiWindow() { return null != WeiDuanHaoLiWindow; }
    protected bool IsShowingBaoKuDaJiangWindow() { return null != ZaDanWindow; }
    protected bool IsShowGiftBagsWindow() { return null != GiftBagsWindow; }
    protected bool IsShowDengluDaliWindow() { return null != DengluDaliWindow; }
    protected bool IsShowHuoDongWindow() { return null != HuoDongWindow; }

    /// <summary>
    /// Above 0 once the role has taken the micro-client gift: its icon then stays hidden.
    /// </summary>
    protected int GetWeiDuanHaoLiTaskID()
    {
        return Global.Data.roleData.WeiDuanHaoLiTaskID;
    }

    /// <summary>
    /// The golden-egg points came from the server: the treasure house shows them.
    /// </summary>
    public void NotifyZaJinDanJiFen(int jiFen)
    {
        Global.Data.ZaJinDanJiFen = jiFen;
        if (null != zaDanPart)
        {
            zaDanPart.RefreshJiFen();
        }
    }

    /// <summary>
    /// A new titled window holding the part, centred over the others; its close button calls close.
    /// </summary>
    private GChildWindow OpenPartWindow(string title, UserControl part, Action close)
    {
        GChildWindow window = U3DUtils.NEW<GChildWindow>();
        window.BodyWidth = part.Width;
        window.BodyHeight = part.Height;
        window.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, (int)part.Width);
        window.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, (int)part.Height);
        InitChildWindow(window, Global.GetLang(title));
        window.ChildWindowClose = delegate(object s, EventArgs e)
        {
            close();
            return true;
        };
        Root.Children.Add(window);
        window.SetContent(window.BodyPresenter, part);
        return window;
    }

    /// <summary>
    /// Closes the window and clears its field; the part goes with it.
    /// </summary>
    private void ClosePartWindow(ref GChildWindow window)
    {
        if (null != window)
        {
            CloseChildWindow(window);
            window = null;
        }
    }

    protected void CloseZaDanWindow() { ClosePartWindow(ref ZaDanWindow); }
    protected void CloseGiftBagsWindow() { ClosePartWindow(ref GiftBagsWindow); }
    protected void CloseDengluDaliWindow() { ClosePartWindow(ref DengluDaliWindow); }
    protected void CloseHuoDongWindow() { ClosePartWindow(ref HuoDongWindow); }

    /// <summary>
    /// Opens the treasure house of golden eggs, or closes it when it is open; its ID 0 opens the
    /// storage of the goods won. The house is the blessing system's window, which the storage shows
    /// again when it closes.
    /// </summary>
    protected void ShowZaDanWindow(bool caching)
    {
        if (null != ZaDanWindow)
        {
            CloseZaDanWindow();
            return;
        }
        zaDanPart = U3DUtils.NEW<ZaDanPart>();
        zaDanPart.DPSelectedItem = (s, e) => ShowZaDanCangKuWindow();
        QiFuWindow = ZaDanWindow = OpenPartWindow("幸运金蛋", zaDanPart, CloseZaDanWindow);
        zaDanPart.InitPartData();
    }

    /// <summary>
    /// Opens the gift bags at the page (4 recharge gift, 5 event gift), or closes them when open.
    /// </summary>
    protected void ShowGiftBagsWindow(bool caching, int page)
    {
        if (null != GiftBagsWindow)
        {
            CloseGiftBagsWindow();
            return;
        }
        giftBagsPart = U3DUtils.NEW<GiftBagsPart>();
        GiftBagsWindow = OpenPartWindow("礼包", giftBagsPart, CloseGiftBagsWindow);
        giftBagsPart.InitPartData(page);
    }

    /// <summary>
    /// Opens the login gift, or closes it when it is open.
    /// </summary>
    protected void ShowDengluDaliWindow()
    {
        if (null != DengluDaliWindow)
        {
            CloseDengluDaliWindow();
            return;
        }
        dengluDaliPart = U3DUtils.NEW<DengluDaliPart>();
        DengluDaliWindow = OpenPartWindow("登陆大礼", dengluDaliPart, CloseDengluDaliWindow);
        dengluDaliPart.InitPartData();
    }

    /// <summary>
    /// Opens the activities at the page, or closes them when they are open.
    /// </summary>
    protected void ShowHuoDongWindow(bool caching, int page)
    {
        if (null != HuoDongWindow)
        {
            CloseHuoDongWindow();
            return;
        }
        huoDongPart = U3DUtils.NEW<HuoDongPart>();
        HuoDongWindow = OpenPartWindow("活动", huoDongPart, CloseHuoDongWindow);
        huoDongPart.InitPartData(page);
    }

    /// <summary>
    /// Shows the feedback activities: the activity window opens at their page, or turns to it.
    /// </summary>
    protected void ShowHuiKuiHuodongWindow()
    {
        if (IsShowHuoDongWindow())
        {
            huoDongPart.InitPartData(HuiKuiHuodongPage);
        }
        else
        {
            ShowHuoDongWindow(false, HuiKuiHuodongPage);
        }
    }
}
