/*
 * Builds the play zone's HUD pieces (role and monster face bars, toggle switches, bulletin and
 * hint setup, buffer boxes, the guide icon) and opens or closes a set of child windows. Every
 * child window follows one pattern: a field pair holds the GChildWindow and its content part. Show
 * creates the window, runs InitChildWindow, adds it to Root, sets modality, builds the part, wires
 * its DPSelectedItem handler and sets it as content. Close hides it, calls CloseChildWindow and
 * nulls both fields, so the next Show builds a fresh pair. Selections in the guide windows are
 * handed to ProcessGuideRequest after the window is closed.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using System;
using UnityEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Stops the press from travelling on to handlers behind the change-line bar, so only the
    /// release below acts on it.
    /// </summary>
    private void GameChangeLineBar_Container_MouseLeftButtonDown(MouseEvent e)
    {
        e.stopPropagation();
    }

    private void GameChangeLineBar_Container_MouseLeftButtonUp(MouseEvent e)
    {
        // Releasing on the bar closes the change-server-line window, then stops propagation the
        // same way as the press.
        ShowChangeServerLineWindow(false);
        e.stopPropagation();
    }


    /// <summary>
    /// 初始化角色头像栏
    /// </summary>
    protected void InitializeObjectRoleFace()
    {
        // The face bar starts hidden and is added to Root only after its menu handler is wired.
        ObjectRoleFace = U3DUtils.NEW<ObjectRoleFacePart>();
        ObjectRoleFace.Visibility = false;
        // Dispatches the face bar's menu by e.ID: 0 refreshes attributes, 1 opens chat, 2 starts
        // an exchange, 3 and 4 send team requests, 5 opens the player's stall, and 100 opens a
        // fake role's stall.
        ObjectRoleFace.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            // IDs 0 to 5 act only on real other players and only while role info is not disabled;
            // in every other case only a fake role with ID 100 is handled and all else is ignored.
            if (!Global.Data.DisableRoleInfo && ObjectRoleFace.ObjectFaceType == GSpriteTypes.Other)
            {
                //刷新属性
                if (e.ID == 0)
                {
                    // The attribute request uses the objectFaceID field, not
                    // ObjectRoleFace.RoleID, so that field must track the face currently shown.
                    GameInstance.Game.SpriteGetOtherAttrib(objectFaceID);
                }
                //说话
                else if (e.ID == 1)
                {
                    // Chat opens in mode 4 addressed to the shown name; with an empty name nothing
                    // happens.
                    if (0 < ObjectRoleFace.ShowName.Length)
                    {
                        this.ShowGameChatBoxWindow(4, ObjectRoleFace.ShowName);
                    }
                }
                //交易
                else if (e.ID == 2)
                {
                    if (ObjectRoleFace != null)
                    {
                        GameInstance.Game.SpriteGoodsExchange(ObjectRoleFace.RoleID, 1);
                    }
                }
                //加入队伍
                else if (e.ID == 3)
                {
                    GameInstance.Game.SpriteTeam(4, ObjectRoleFace.RoleID);
                }
                else if (e.ID == 4)
                {
                    // With no current team, SpriteTeam(1, e.GetThingOpt) is sent first, then
                    // SpriteTeam(3, RoleID) is sent in every case, so the order of the two
                    // requests is fixed.
                    if (Global.Data.CurrentTeamData == null)
                    {
                        GameInstance.Game.SpriteTeam(1, e.GetThingOpt);
                    }
                    GameInstance.Game.SpriteTeam(3, ObjectRoleFace.RoleID);
                }
                else if (e.ID == 5)
                {
                    // 查看TA的摆摊
                    if (ObjectRoleFace.StallName != String.Empty)
                    {
                        OpenOtherStallPart(ObjectRoleFace.RoleID);
                    }
                    else
                    {
                        Super.HintMainText("当前玩家不在摆摊状态！");
                    }
                }
            }
            else if (ObjectRoleFace.ObjectFaceType == GSpriteTypes.FakeRole && e.ID == 100)
            {
                // 模拟玩家打开摆摊界面
                Server.Data.FakeRoleData fakeRoleData = null;
                // The fake role is looked up by objectFaceID; a missing entry or any FakeRoleType
                // other than 1 does nothing, and the stall is opened by the mini data's RoleID.
                if (Global.Data.FakeRoles.TryGetValue(objectFaceID, out fakeRoleData) && fakeRoleData.FakeRoleType == 1)
                    OpenOtherStallPart(fakeRoleData.MyRoleDataMini.RoleID);
            }
        };

        Root.Children.Add(ObjectRoleFace);
    }

    /// <summary>
    /// 初始化怪物头像栏
    /// </summary>
    protected void InitializeMonsterFace()
    {
        // Both monster and boss face bars are created hidden and added to Root here.
        MonsterFace = U3DUtils.NEW<MonsterFacePart>();
        MonsterFace.Visibility = false;
        Root.Children.Add(MonsterFace);

        BossFace = U3DUtils.NEW<BossFacePart>();
        BossFace.Visibility = false;
        Root.Children.Add(BossFace);
    }

    /// <summary>
    /// 初始化SwitchControls对象
    /// </summary>
    protected void InitSwitchControls()
    {
        
        ////////////////////////////////////// SwitchChatBox ///////////////////////////////
        SwitchChatBox = U3DUtils.NEW<SwitchControl>();
        // The chat toggle sits 3 px from the left; its top is the window height minus 337, e.g.
        // 768 high gives 431.
        SwitchChatBox.Init();
        SwitchChatBox.SwitchType(true);
        SwitchChatBox.SetSwitchTip(Global.GetLang("隐藏聊天窗口"), Global.GetLang("显示聊天窗口"));
        Canvas.SetLeft(SwitchChatBox, 3);
        Canvas.SetTop(SwitchChatBox, (int)Global.GlobalMainWindow.ActualHeight - 330 - 20 + 13);
        Root.Children.Add(SwitchChatBox);
        // Mirrors the switch's ShowControl state straight onto the chat box's visibility.
        SwitchChatBox.SwitchNotify = delegate(System.Object s, System.EventArgs e)
        {
            if (SwitchChatBox.ShowControl)
            {
                GameChatBox.Visibility = true;
            }
            else
            {
                GameChatBox.Visibility = false;
            }
        };

        ////////////////////////////////////// SwitchGameInfoBox ///////////////////////////////
        SwitchGameInfoBox = U3DUtils.NEW<SwitchControl>();
        SwitchGameInfoBox.Init();
        SwitchGameInfoBox.SwitchType(false);
        SwitchGameInfoBox.SetSwitchTip(Global.GetLang("显示游戏信息窗口"), Global.GetLang("隐藏游戏信息窗口"));
        // The cast applies before the halving, so this is integer division: a width of 1366 gives
        // 683 + 435 = 1118; the top is the height minus 99.
        Canvas.SetLeft(SwitchGameInfoBox, (int)Global.GlobalMainWindow.ActualWidth / 2 + 355 + 80);
        Canvas.SetTop(SwitchGameInfoBox, (int)Global.GlobalMainWindow.ActualHeight - 20 - 64 - 15);
        Root.Children.Add(SwitchGameInfoBox);
        SwitchGameInfoBox.SwitchNotify = delegate(System.Object s, System.EventArgs e)
        {
        };

        SwitchGameInfoBox.Visibility = false;

        ////////////////////////////////////// SwitchBufferBox ///////////////////////////////
        SwitchBufferBox = U3DUtils.NEW<SwitchControl>();
        SwitchBufferBox.Init();
        SwitchBufferBox.SwitchType(true);
        SwitchBufferBox.SetSwitchTip(Global.GetLang("隐藏Buffer图标列表"), Global.GetLang("显示Buffer图标列表"));
        Canvas.SetLeft(SwitchBufferBox, 240);
        Canvas.SetTop(SwitchBufferBox, 30);
        Root.Children.Add(SwitchBufferBox);
        // Mirrors ShowControl onto BufferBox visibility; BufferBox is set in InitBufferBox, so it
        // must exist before this switch is toggled.
        SwitchBufferBox.SwitchNotify = delegate(System.Object s, System.EventArgs e)
        {
            if (this.SwitchBufferBox.ShowControl)
            {
                BufferBox.Visibility = true;
            }
            else
            {
                BufferBox.Visibility = false;
            }
        };

        ////////////////////////////////////// MySwitchBufferBox ///////////////////////////////
        MySwitchBufferBox = U3DUtils.NEW<SwitchControl>();
        MySwitchBufferBox.Init();
        MySwitchBufferBox.SwitchType(true);
        MySwitchBufferBox.SetSwitchTip(Global.GetLang("隐藏活动图标列表"), Global.GetLang("显示活动图标列表"));
        // Placed 244 px in from the right edge, 10 px from the top.
        Canvas.SetLeft(MySwitchBufferBox, Global.GlobalMainWindow.ActualWidth - 244);
        Canvas.SetTop(MySwitchBufferBox, 10);
        Root.Children.Add(MySwitchBufferBox);
        // Instead of a single control, this toggle sets IsShowAll on the shared RightUpIconMgr
        // instance.
        MySwitchBufferBox.SwitchNotify = delegate(System.Object s, System.EventArgs e)
        {
            if (this.MySwitchBufferBox.ShowControl)
            {
                RightUpIconMgr.Instance().IsShowAll = true;
            }
            else
            {
                RightUpIconMgr.Instance().IsShowAll = false;
            }
        };
    }

    protected void InitSystemBulletinWindow()
    {
        SystemBulletinWindow = U3DUtils.NEW<SystemBulletinPart>();
        // Centres the bulletin on a 600 px width: a 1366 wide window gives (1366 - 600) / 2 = 383.
        Canvas.SetLeft(SystemBulletinWindow, ((int)Global.GlobalMainWindow.ActualWidth - 600) / 2);
        Canvas.SetTop(SystemBulletinWindow, 125);
        Canvas.SetZIndex(SystemBulletinWindow, 1);
    }

    protected void InitSystemHintWindow()
    {
        // The error text part and the hint window both draw into this zone's Root.
        SystemErrorText.InitSystemErrorPart(Root);
        SystemHintWindow.Root = Root;

        // Events are cleared before NotifyGameInfoMessage is attached, so the handler added here
        // is the one in place after this call.
        GGameInfocs.ClearEvents();
        GGameInfocs.NotifyGameInfoMessage += new EventHandler(NotifyGameInfoMessage);

        // 欢迎语
        if (Global.Data.roleData.LoginNum <= 0)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyBox, Global.GetLang("欢迎来到怒斩的世界!"));
        }
        else
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyBox, Global.GetLang("欢迎回到怒斩的世界!"));
        }

        // The corrected time is in milliseconds and is turned into ticks (10,000 per millisecond);
        // DateTime counts ticks from year 1, so the value is read against that epoch before
        // formatting.
        DateTime clientCorrectTime = new DateTime(Global.GetCorrectLocalTime() * TimeSpan.TicksPerMillisecond);
        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyBox
            , Server.Tools.StringUtil.substitute(Global.GetLang("游戏经过服务器校准的时间是: {0}"), clientCorrectTime.ToString("yyyy-MM-dd HH:mm:ss")));
    }

    protected void InitAutoSystemChat()
    {
        // Auto system chat items are loaded only once, while the array is still null.
        if (Super.AutoSystemChatItemsArray == null)
        {
            AutoSystemChatMgr.LoadAutoSystemChatItems();
        }
    }

    //Buffer列表
    public void InitBufferBox()
    {
        // Acts as a toggle once the box exists: visible boxes are hidden, hidden ones are shown
        // and then refreshed.
        if (null != BufferBox)
        {
            if (BufferBox.Visibility)
            {
                BufferBox.Hide();
            }
            else
            {
                BufferBox.Show();
                BufferBox.RefreshDataList();
            }            
        }
        else//第一进来的情况下  
        {                         
             // On the first call the shared instance is fetched; if it comes back null nothing is
             // added, and the next call tries again.
             BufferBox = DBBufferBox.GGetInstance();
             if (null != BufferBox)
             {
                 BufferBox.Visibility = true;

                 Root.Children.Add(BufferBox);
                 // Z 90 sets its depth among Root's children; it is set after adding it to Root.
                 BufferBox.Z = 90;

                 // Closing the box hides it and switches the task/buff tab back with
                 // TaskBuffTab(true).
                 BufferBox._Close.MouseLeftButtonUp = delegate(object s, MouseEvent e)
                 {
                     BufferBox.Visibility = false;
                     PlayZone.GlobalPlayZone.TaskBuffTab(true);
                 };

                 // On first creation the list is refreshed before showing, the reverse of the
                 // toggle path above.
                 BufferBox.RefreshDataList();
                 BufferBox.Show();
             }
        }
    }

    //获取Buffer列表对象是否可见
    public bool BuffBoxShow()
    {
        // Reports false while the box has never been created.
        bool bshow = false;
        if (null != BufferBox)
        {
            bshow = BufferBox.Visibility;
        }
        return bshow;
    }

    protected void InitSkillBufferBox()
    {
        SkillBufferBox = U3DUtils.NEW<DBSkillBufferBox>();
        // Sits 290 px from the left and 80 px above the bottom edge.
        Canvas.SetLeft(SkillBufferBox, 290);
        Canvas.SetTop(SkillBufferBox, Global.GlobalMainWindow.ActualHeight - 80);
        Root.Children.Add(SkillBufferBox);
        SkillBufferBox.RefreshDataList();
    }
    public void CloseBaodianGuideWindow()
    {
        // Hides, releases and nulls the guide window and its part; does nothing if no window is
        // open.
        if (null != m_BaodianGuideWindow)
        {
            m_BaodianGuideWindow.Visibility = false;
            CloseChildWindow(m_BaodianGuideWindow);
            m_BaodianGuideWindow = null;
            m_BaodianGuidePart = null;
        }
    }

    public void ShowGonggaoWindow(string NoticeContent)
    {
        // An existing window acts as a toggle: it closes if visible, and in either case returns
        // without building, so NoticeContent is only used when a new window is created.
        if (null != m_GonggaoWindow)
        {
            if (m_GonggaoWindow.Visibility)
            {
                CloseGonggaoWindow();
            }
            return;
        }
        m_GonggaoWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(m_GonggaoWindow, "GonggaoWindow");
        Root.Children.Add(m_GonggaoWindow);
        m_GonggaoWindow.ModalType = ChildWindowModalType.TransBak;

        m_GonggaoPart = U3DUtils.NEW<GonggaoPart>();
        m_GonggaoPart.InitPartData(NoticeContent);
        m_GonggaoPart.DPSelectedItem = delegate(System.Object s, DPSelectedItemEventArgs e)
        {
            // IDType -10 is the part's close signal.
            if (e.IDType == -10)
            {
                CloseGonggaoWindow();

            }
        };

        m_GonggaoWindow.SetContent(m_GonggaoWindow.BodyPresenter, m_GonggaoPart);
    }

    public void CloseGonggaoWindow()
    {
        if (null != m_GonggaoWindow)
        {
            m_GonggaoWindow.Visibility = false;
            CloseChildWindow(m_GonggaoWindow);
            m_GonggaoWindow = null;
            m_GonggaoPart = null;
        }
        // Runs even when no window was open: showPages holds one character per flag; index 1 opens
        // activity page 3, otherwise index 2 opens page 4, and the string is then reset to "000".
        // For "011" only page 3 opens.
        if (AS3Ext.charAt(showPages, 1) == '1')
        {
            OPenHuoDongWindow(3, 0);
            showPages = "000";
        }
        else if (AS3Ext.charAt(showPages, 2) == '1')
        {
            OPenHuoDongWindow(4, 0);
            showPages = "000";
        }
        else
        {
            showPages = "000";
        }
    }

    public GChildWindow ShowBaodianGuideWindow(BaodianGuidePart.GuideType winType, DPSelectedItemEventHandler callback
        , string customLinkIDs = "", string customTitle = "")
    {
        // Returns null when a window already exists (closing it if visible); only a newly built
        // window is returned to the caller.
        if (null != m_BaodianGuideWindow)
        {
            if (m_BaodianGuideWindow.Visibility)
            {
                CloseBaodianGuideWindow();
            }
            return null;
        }
        m_BaodianGuideWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(m_BaodianGuideWindow, "BaodianGuideWindow");
        Root.Children.Add(m_BaodianGuideWindow);
        m_BaodianGuideWindow.ModalType = ChildWindowModalType.Translucent;

        // 新手宝典窗口【抛到前面去】
        m_BaodianGuideWindow.gameObject.transform.localPosition = m_BaodianGuideWindow.gameObject.transform.localPosition + new Vector3(0, 0, -253f);

        m_BaodianGuidePart = U3DUtils.NEW<BaodianGuidePart>();
        m_BaodianGuidePart.SetWindowType(winType, customLinkIDs, customTitle);
        // IDType -10 closes; IDType 2 closes and posts e.CountdownInfo as an error message; any
        // other selection runs the activity checks and then the guide request.
        m_BaodianGuidePart.DPSelectedItem = delegate(System.Object s, DPSelectedItemEventArgs e)
        {
            if (e.IDType == -10)
            {
                CloseBaodianGuideWindow();

            }
            else if (e.IDType == 2)
            {
                CloseBaodianGuideWindow();
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox
                    , string.Format(Global.GetLang(e.CountdownInfo)));
            }
            else
            {
                // 根据活动ID类型关闭窗口 判断 关闭关闭主页主城城标界面
                if (e.ID == 300 || e.ID == 301 || e.ID == 403 || e.ID == 500 || e.ID == 501
                    || e.ID == 503 || e.ID == 504)
                {
                    int code = Global.GetCurrentFuBenType(Global.Data.roleData.MapCode, true);
                    if (code != int.MaxValue)
                    {
                        Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("Public_NoTheMainScene")));
                        return;
                    }
                }
                // The window is closed before the caller's callback and ProcessGuideRequest run,
                // so they see it already gone.
                CloseBaodianGuideWindow();
                if (callback != null)
                {
                    callback(s, e);
                }
                ProcessGuideRequest(e);

                // 将原先类型是变强的关闭，不然会出差错
                if (GameMainMenuMediator.openPanelType == typeof(BianQiangPart))
                {
                    GameMainMenuMediator mediator = ((GameMainMenuMediator)(Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator))));
                    mediator.closeGameMainPanel();
                }
            }

        };

        m_BaodianGuideWindow.SetContent(m_BaodianGuideWindow.BodyPresenter, m_BaodianGuidePart);

        return m_BaodianGuideWindow;
    }

    public void CloseMeiRiBiZuoWindow()
    {
        if (null != m_MeiRiBiZuoWindow)
        {
            m_MeiRiBiZuoWindow.Visibility = false;
            CloseChildWindow(m_MeiRiBiZuoWindow);
            m_MeiRiBiZuoWindow = null;
            m_MeiRiBiZuoPart = null;
        }
    }

    public void ShowMeiRiBiZuoWindow()
    {
        // Unlike the toggling windows, an existing daily window is closed and always rebuilt.
        if (null != m_MeiRiBiZuoWindow)
        {
            CloseMeiRiBiZuoWindow();
        }
        m_MeiRiBiZuoWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(m_MeiRiBiZuoWindow, "MeiRiBiZuoWindow");
        Root.Children.Add(m_MeiRiBiZuoWindow);
        m_MeiRiBiZuoWindow.Modal = true;
        m_MeiRiBiZuoWindow.IsWindow = true;
        m_MeiRiBiZuoPart = U3DUtils.NEW<MeiRiBiZuoPart>();
        // This part signals by e.ID: -1 closes and, when the main menu's open panel is
        // MeiRiBiZuoPart, shows the main panel again; any other ID closes and is sent to
        // ProcessGuideRequest.
        m_MeiRiBiZuoPart.DPSelectedItem = delegate(System.Object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == -1)
            {
                CloseMeiRiBiZuoWindow();
                if (GameMainMenuMediator.openPanelType == typeof(MeiRiBiZuoPart))
                {
                    GameMainMenuMediator mediator = ((GameMainMenuMediator)(Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator))));
                    mediator.showGameMainPanel();
                }
            }
            else
            {
                CloseMeiRiBiZuoWindow();
                ProcessGuideRequest(e);
            }

        };

        m_MeiRiBiZuoWindow.SetContent(m_MeiRiBiZuoWindow.BodyPresenter, m_MeiRiBiZuoPart);
    }

    public void CloseBaodianWindow()
    {
        if (null != BaodianWindow)
        {
            BaodianWindow.Visibility = false;
            CloseChildWindow(BaodianWindow);
            BaodianWindow = null;
            baodianPart = null;
        }
    }

    public void ShowBaodianWindow()
    {
        // Toggle: an open window closes, and any existing window stops a second one being built.
        if (null != BaodianWindow)
        {
            if (BaodianWindow.Visibility)
            {
                CloseBaodianWindow();
            }
            return;
        }
        BaodianWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(BaodianWindow, "BaodianWindow");
        Root.Children.Add(BaodianWindow);
        BaodianWindow.Modal = true;
        baodianPart = U3DUtils.NEW<BaoDianPart>();
        // IDType -10 only closes; every other selection closes first and then goes to
        // ProcessGuideRequest.
        baodianPart.DPSelectedItem = delegate(System.Object s, DPSelectedItemEventArgs e)
        {
            if (e.IDType == -10)
            {
                CloseBaodianWindow();

            }
            else
            {
                CloseBaodianWindow();
                ProcessGuideRequest(e);
            }
        };

        BaodianWindow.SetContent(BaodianWindow.BodyPresenter, baodianPart);
    }

    /// <summary>
    /// 初始化宝典图标
    /// </summary>
    protected void InitBaodianIcon()
    {
        //宝典图标
        BaodianIcon = U3DUtils.NEW<GIcon>();
        // The icon is 56 by 57 px and uses separate normal and hover images.
        BaodianIcon.Width = 56;
        BaodianIcon.Height = 57;

        BaodianIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/Plate/baodian_normal.png"));
        BaodianIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/Plate/baodian_hover.png"));
        BaodianIcon.TipType = 0;
        BaodianIcon.Tip = Global.GetLang("点击查看游戏宝典");
        // The halving is done before the int cast: a width of 1366 gives 683 + 330 = 1013; the top
        // is the height minus 155.
        Canvas.SetLeft(BaodianIcon, (int)(Global.GlobalMainWindow.ActualWidth / 2) + 330);
        Canvas.SetTop(BaodianIcon, Global.GlobalMainWindow.ActualHeight - 210 + 55);
        Root.Children.Add(BaodianIcon);
        // The press is swallowed so only the release acts, and the release toggles the guide
        // window.
        BaodianIcon.MouseLeftButtonDown = delegate(object sender, MouseEvent e) { e.stopPropagation(); };
        BaodianIcon.MouseLeftButtonUp = delegate(object sender, MouseEvent e) { ShowBaodianWindow(); };

    }

    public void ShowLianzhiWindow(int rewardType = -1)
    {
        // Toggle like the other windows; rewardType (default -1) reaches the part only when a new
        // window is built.
        if (null != LianzhiWindow)
        {
            if (LianzhiWindow.Visibility)
            {
                CloseLianzhiWindow();
            }
            return;
        }
        LianzhiWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(LianzhiWindow, "LianzhiWindow");
        Root.Children.Add(LianzhiWindow);
        LianzhiWindow.ModalType = ChildWindowModalType.Translucent2;
        LianzhiWindow.IsWindow = true;
        lianzhiPart = U3DUtils.NEW<LianzhiPart>();
        lianzhiPart.InitPartData(rewardType);
        lianzhiPart.DPSelectedItem = delegate(System.Object s, DPSelectedItemEventArgs e)
        {
            // IDType 0 closes, and when the main menu's open panel is LianzhiPart the main panel
            // is shown again.
            if (e.IDType == 0)
            {
                CloseLianzhiWindow();
                if (GameMainMenuMediator.openPanelType == typeof(LianzhiPart))
                {
                    GameMainMenuMediator mediator = ((GameMainMenuMediator)(Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator))));
                    mediator.showGameMainPanel();
                }
            }
        };

        LianzhiWindow.SetContent(LianzhiWindow.BodyPresenter, lianzhiPart);
    }

    public void CloseLianzhiWindow()
    {
        if (null != LianzhiWindow)
        {
            LianzhiWindow.Visibility = false;
            CloseChildWindow(LianzhiWindow);
            LianzhiWindow = null;
            lianzhiPart = null;
        }
    }

    //无缝梯子窗口
    public void ShowSkipWindow(AldaRix.GameEngine.Decoration.GDecoration deco)
    {
        // With a window already present, a visible one is closed and the passed decoration
        // destroyed; a hidden one returns with the decoration kept.
        if (null != SkipWindow)
        {
            if (SkipWindow.Visibility)
            {
                ClosSkipWindow();
                if (deco != null)
                    deco.Destroy();
            }
            return;
        }
        SkipWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(SkipWindow, "SkipWindow");
        Root.Children.Add(SkipWindow);
        SkipWindow.ModalType = ChildWindowModalType.TransBak;
        // The window is moved to the DecorationUI layer and that camera is switched on;
        // ClosSkipWindow switches it off again.
        SkipWindow.ResetLayer(SkipWindow.transform, "DecorationUI");

        Global.DecorationUICamera.gameObject.SetActive(true);
        skipPart = U3DUtils.NEW<SkipPart>();
        skipPart.DPSelectedItem = delegate(System.Object s, DPSelectedItemEventArgs e)
        {
            // IDType 0 destroys the decoration before the window is closed.
            if (e.IDType == 0)
            {
                if (deco != null)
                    deco.Destroy();
                ClosSkipWindow();
            }
        };
        SkipWindow.SetContent(SkipWindow.BodyPresenter, skipPart);
    }

    public void ClosSkipWindow()
    {
        // Everything below, including the auto-fight restart, runs only when a skip window
        // actually existed.
        if (null != SkipWindow)
        {
            SkipWindow.Visibility = false;
            CloseChildWindow(SkipWindow);
            SkipWindow = null;
            skipPart = null;
            Global.DecorationUICamera.gameObject.SetActive(false);
            // Outside the map named by the SpecialCopySceneToMonsterRealive parameter, the
            // auto-fight flag follows CanMapAutoFight, and auto fight starts with -1 if it is not
            // already running.
            if (Global.Data.roleData.MapCode != Global.GetSystemParamIntByName("SpecialCopySceneToMonsterRealive"))
            {
                if (Global.CanMapAutoFight(Global.Data.roleData.MapCode))
                {
                    Global.Data.AutoFightData.IsStartAutoFight = true;
                    if (!Global.IsAutoFighting())
                    {
                        Global.Data.GameScene.StartAutoFight(-1);
                    }
                }
                else
                {
                    Global.Data.AutoFightData.IsStartAutoFight = false;
                }
            }
        }
    }
}
