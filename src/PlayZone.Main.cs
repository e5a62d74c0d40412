using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// The HUD's start at game entry, its joins to the scene and the server, its frame work, and the
/// windows that the other parts open and no part holds.
/// </summary>
public partial class PlayZone
{
    protected GChildWindow NPCDialogWindow, NPCLuaDialogWindow, NPCNewTaskWindow, NPCDoingTaskWindow;

    /// <summary>
    /// Windows of the game's other systems that this build has no parts for: a framed window each,
    /// by title.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, GChildWindow> SystemWindows = new System.Collections.Generic.Dictionary<string, GChildWindow>();

    /// <summary>
    /// The on-screen joystick that the scene walks the leader by, as the HUD's prefab holds it.
    /// </summary>
    public UIJoystick Joystick;

    /// <summary>
    /// Makes the HUD over the scene under the main window root and builds its widgets.
    /// </summary>
    public static PlayZone Create(GScene scene)
    {
        PlayZone zone = U3DUtils.NEW<PlayZone>();
        Super.MainWindowRoot.Children.Add(zone);
        GlobalPlayZone = zone;
        zone.scene = scene;
        Global.Joystick = zone.Joystick;
        zone.InitializeObjectRoleFace();
        zone.InitializeMonsterFace();
        zone.InitSwitchControls();
        zone.InitSystemBulletinWindow();
        zone.InitSystemHintWindow();
        zone.InitAutoSystemChat();
        zone.InitBufferBox();
        zone.InitSkillBufferBox();
        zone.InitMainQuickKeyBar();
        zone.InitRadarMap();
        zone.InitBaodianIcon();
        zone.InitXianShi();
        scene.LeftButtonClickOnSprite += (s, e) =>
        {
            zone.ShowObjectRoleFace(e);
            if (e.SpriteType == GSpriteTypes.NPC && e.ShowDlg)
            {
                // In talking range of an NPC: the NPC router decides what opens.
                zone.ProcessNpcClickOnResult(new NPCData { NPCID = e.RoleID, ExtensionID = e.ExtensionID, RoleID = Global.Data.roleData.RoleID, MapCode = Global.Data.roleData.MapCode });
            }
        };
        ObjectClickGetingMgr.ClickGetThing += zone.ClickGetThingNotify;
        // The portraits' pictures open the role menus where they are pressed.
        zone.ObjectRoleFace.transform.Find("Photo").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => zone.ShowOtherRolePopupMenuWindow((int)e.Position.x, (int)(Screen.height - e.Position.y));
        zone.LeaderRoleFace.gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => zone.ShowLeaderPopupMenuWindow((int)e.Position.x, (int)(Screen.height - e.Position.y));
        // The bottom menu's guild button opens the guild (or, without one, the guild to make or join).
        zone.BottomMenu.FindName("FamilyBtn").gameObject.AddComponent<GButton>().MouseLeftButtonUp = (s, e) => zone.ProcessFactionEvent(OpenFamilyNewPartType.Info);
        zone.InitSevenDayButtons();
        scene.AutoFindRoadDecoNotify += zone.AutoFindRoadDecoNotify;
        zone.GameChangeLineBar.MouseLeftButtonUp = (s, e) => zone.GameChangeLineBar_Container_MouseLeftButtonUp(e);
        zone.NotifyLeaderRoleFace(-1);
        zone.RefreshLeaderExprienceBar();
        zone.OnEnterGame();
        return zone;
    }

    /// <summary>
    /// A life changed on the map: the portraits show it.
    /// </summary>
    public void OnServerInjured(int injuredRoleID, int attackerRoleID)
    {
        NotifyRoleFace(injuredRoleID, attackerRoleID, injuredRoleID == Global.Data.roleData.RoleID);
    }

    /// <summary>
    /// The leader's level or experience changed.
    /// </summary>
    public void OnLeaderExpChanged()
    {
        NotifyLeaderRoleFace(-1);
        RefreshLeaderExprienceBar();
    }

    /// <summary>
    /// A team request came (Global.Data.TeamRequests): the request window shows them.
    /// </summary>
    public void OnTeamRequest()
    {
        ShowTeamRequestWindow();
    }

    /// <summary>
    /// The team changed: the team window and the HUD's team box show it.
    /// </summary>
    public void OnTeamChanged()
    {
        if (null != GameTeamGroupBox)
        {
            GameTeamGroupBox.MemberNum = null == Global.Data.CurrentTeamData ? 0 : Global.Data.CurrentTeamData.TeamRoles.Count;
        }
        if (null != team_Part_MyTeam)
        {
            team_Part_MyTeam.GetNewData();
        }
    }

    /// <summary>
    /// The forge windows come back after a hide, the activity icons follow their rules, and the back
    /// key closes the top-most window.
    /// </summary>
    void OnDestroy()
    {
        ObjectClickGetingMgr.ClickGetThing -= ClickGetThingNotify;
    }

    void Update()
    {
        ReShowForgeWindow();
        ReShowSubForgeWindow();
        ProcessActivityIcons();
        if (Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            CloseMostTopChildWindow();
        }
    }

    protected void CloseGameChatBoxWindow()
    {
        if (null != GameChatBoxWindow)
        {
            GameChatBoxWindow.Visibility = false;
        }
    }

    /// <summary>
    /// A new window holding the part, centred, over the others; its close button closes it.
    /// </summary>
    protected GChildWindow AddChildWindow(UserControl part, ChildWindowModalType modalType)
    {
        GChildWindow window = U3DUtils.NEW<GChildWindow>();
        window.ModalType = modalType;
        window.BodyWidth = part.Width;
        window.BodyHeight = part.Height;
        window.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, (int)part.Width);
        window.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, (int)part.Height);
        InitChildWindow(window, string.Empty);
        window.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseChildWindow(window);
            return true;
        };
        Root.Children.Add(window);
        window.SetContent(window.BodyPresenter, part);
        return window;
    }

    /// <summary>
    /// Opens the system's window and gives it, or closes it when it is open and gives null.
    /// </summary>
    private GChildWindow ToggleSystemWindow(string title)
    {
        GChildWindow window;
        if (SystemWindows.TryGetValue(title, out window) && null != window)
        {
            SystemWindows.Remove(title);
            CloseChildWindow(window);
            return null;
        }
        window = U3DUtils.NEW<GChildWindow>();
        window.name = title;
        InitChildWindow(window, Global.GetLang(title));
        window.ChildWindowClose = delegate(object s, EventArgs e)
        {
            SystemWindows.Remove(title);
            CloseChildWindow(window);
            return true;
        };
        Root.Children.Add(window);
        SystemWindows[title] = window;
        return window;
    }

    #region NPC dialogs

    protected bool IsShowNPCDialogWindow() { return null != NPCDialogWindow && NPCDialogWindow.Visibility; }
    protected bool IsShowNPCLuaDialogWindow() { return null != NPCLuaDialogWindow && NPCLuaDialogWindow.Visibility; }
    protected bool IsShowNPCNewTaskWindow() { return null != NPCNewTaskWindow && NPCNewTaskWindow.Visibility; }
    protected bool IsShowNPCDoingTaskWindow() { return null != NPCDoingTaskWindow && NPCDoingTaskWindow.Visibility; }

    private void CloseNPCWindow(ref GChildWindow window)
    {
        if (null != window)
        {
            CloseChildWindow(window);
            window = null;
        }
    }

    protected void CloseNPCDialogWindow() { CloseNPCWindow(ref NPCDialogWindow); }
    protected void CloseNPCLuaDialogWindow() { CloseNPCWindow(ref NPCLuaDialogWindow); }
    protected void CloseNPCNewTaskWindow() { CloseNPCWindow(ref NPCNewTaskWindow); }
    protected void CloseNPCDoingTaskWindow() { CloseNPCWindow(ref NPCDoingTaskWindow); }

    #endregion NPC dialogs

    #region the other systems' windows

    /// <summary>
    /// The target's portraits take the screen's top: the main UI's mini chat goes while one shows.
    /// </summary>
    protected void SwitchMainUI(bool showTarget)
    {
        if (null != GameChatBoxMini)
        {
            GameChatBoxMini.Visibility = !showTarget;
        }
    }

    /// <summary>
    /// The buffer box closed: the task list takes its place.
    /// </summary>
    public void TaskBuffTab(bool showTask)
    {
        ToggleSystemWindow("任务");
    }

    /// <summary>
    /// A line of game information came: the information box shows it.
    /// </summary>
    protected void NotifyGameInfoMessage(object sender, EventArgs e)
    {
        GGameInfocs.GameInfoMessage message = e as GGameInfocs.GameInfoMessage;
        if (null != GameInfobox && null != message)
        {
            GameInfobox.Visibility = true;
            UILabel line = GameInfobox.transform.Find("Line") == null ? new GameObject("Line").AddComponent<UILabel>() : GameInfobox.transform.Find("Line").GetComponent<UILabel>();
            line.transform.parent = GameInfobox.transform;
            line.text = message.Text;
        }
    }

    /// <summary>
    /// The activity window at its page and tab.
    /// </summary>
    protected void OPenHuoDongWindow(int page, int tab)
    {
        ToggleSystemWindow("活动" + page);
    }

    /// <summary>
    /// A guide's link asks to go somewhere: its ID is the guide target, its title the window's.
    /// </summary>
    protected void ProcessGuideRequest(DPSelectedItemEventArgs e)
    {
        if (!string.IsNullOrEmpty(e.Title))
        {
            ToggleSystemWindow(e.Title);
        }
    }

    protected void OpenOtherStallPart(int roleID)
    {
        ToggleSystemWindow("摆摊" + roleID);
    }

    public void ShowEmailWindow(bool caching = false, string toName = "")
    {
        ToggleSystemWindow("邮件");
    }

    protected void ShowWorldNavigationWindow(bool caching)
    {
        ToggleSystemWindow("世界地图");
    }

    protected void ShowMomoWindow(bool caching)
    {
        ToggleSystemWindow("陌陌");
    }

    public void ShowSystemSettingWindow(int page = 0)
    {
        if (4 == page)
        {
            ShowAutoPartWindow();
            return;
        }
        ToggleSystemWindow("系统设置");
    }

    /// <summary>
    /// The quick fight: auto fight starts where the map allows it, or stops.
    /// </summary>
    protected void ProcessQuickFightEvent()
    {
        if (Global.IsAutoFighting())
        {
            scene.CancelAutoFight(0, true);
        }
        else if (Global.CanMapAutoFight(Global.Data.roleData.MapCode))
        {
            Global.Data.AutoFightData.IsStartAutoFight = true;
            scene.StartAutoFight(-1);
        }
    }

    /// <summary>
    /// Something went wrong in the game: the error messages window shows.
    /// </summary>
    protected void ProcessExceptionEvent()
    {
        ShowAppErrMessageWindow();
    }

    protected void OpenJingLingSystem() { ToggleSystemWindow("精灵"); }
    protected void ShowQiFuWindow(bool caching, int page) { QiFuWindow = ToggleSystemWindow("祈福"); }
    protected void ShowNPCSaleWindow(int npcID, int saleType) { ToggleSystemWindow("商店"); }
    protected void ShowMallWindow(bool caching, int page, int tab) { ToggleSystemWindow("商城"); }
    protected void OpenChengJiuSystem() { ToggleSystemWindow("成就"); }
    public void ShowArenaWindow() { ToggleSystemWindow("竞技场"); }
    public void ShowChongZhiWindow() { ToggleSystemWindow("充值"); }

    /// <summary>
    /// The settings saved from the team window take effect.
    /// </summary>
    protected void ExecuteSystemSettings()
    {
        scene.ShowGoodsPackName(Global.Data.SysSetting.ShowGoodsPackName);
        if (!Global.Data.SysSetting.HideOtherRoles)
        {
            scene.ShowAllOtherRoles();
        }
    }

    /// <summary>
    /// Moves to the line chosen in the change-line window, and asks the lines again.
    /// </summary>
    protected void DoChangeLine()
    {
        Global.Data.CurrentLineID = Global.Data.ChangeToLineID;
        GameInstance.Game.SpriteGetLineInfo();
    }

    #endregion the other systems' windows
}
