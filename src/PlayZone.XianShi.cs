using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The limited-time activity window (its HUD button "XianShiBtn") and the new-role gift box.
/// </summary>
public partial class PlayZone
{
    internal XianShiHuoDongPart XianShiPart;
    private GChildWindow XianShiWindow;
    private NewRoleGiftBox NewRoleGift;

    /// <summary>
    /// The HUD's activity button, and the gift box that counts down each second.
    /// </summary>
    private void InitXianShi()
    {
        BottomMenu.FindName("XianShiBtn").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => ShowXianShiHudongWindow(0);
        NewRoleGift = U3DUtils.NEW<NewRoleGiftBox>();
        NewRoleGift.name = "NewRoleGiftBox";
        Root.Children.Add(NewRoleGift);
        NewRoleGift.InitBox();
        // Its icon by a name of its own: the HUD's other icons are plain "GIcon".
        NewRoleGift.GetComponentInChildren<GIcon>().name = "GiftIcon";
        NewRoleGift.ProcessNewStep();
        InvokeRepeating("TickNewRoleGift", 0f, 1f);
    }

    private void TickNewRoleGift()
    {
        NewRoleGift.ProcessStepTime();
    }

    /// <summary>
    /// The window at a tab (XianShiHuoDongPart.Tabs).
    /// </summary>
    public void ShowXianShiHudongWindow(int tab)
    {
        if (null == XianShiWindow)
        {
            XianShiPart = U3DUtils.NEW<XianShiHuoDongPart>();
            XianShiPart.InitPartSize(700, 450);
            XianShiWindow = AddChildWindow(XianShiPart, ChildWindowModalType.BlackBak);
            XianShiWindow.ChildWindowClose = (s, e) => { CloseXianShiHudongWindow(); return true; };
        }
        XianShiPart.ShowTab(tab);
    }

    public void CloseXianShiHudongWindow()
    {
        if (null != XianShiWindow)
        {
            CloseChildWindow(XianShiWindow);
            XianShiWindow = null;
            XianShiPart = null;
        }
    }

    /// <summary>
    /// The new-role gift was taken: the next step counts down from now.
    /// </summary>
    public void OnNewStepGift(int newStep, long stepTime)
    {
        Global.Data.roleData.NewStep = newStep;
        Global.Data.roleData.StepTime = stepTime;
        NewRoleGift.ProcessNewStep();
    }
}
