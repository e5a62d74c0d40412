/*
 * Manages the role-related child windows of PlayZone: the leader attribute window, another role's
 * attribute window, the skill window and the friends window. The Show methods build a window on
 * the first call and toggle it later, and a caching flag builds the window but leaves it hidden.
 * The leader and skill windows support a delayed reshow. When HideLeaderAttributeWindowTicks or
 * HideSkillWindowTicks holds a positive time, the matching ReShow method brings the window back
 * once enough time has passed on Global.GetCorrectLocalTime and then clears the field. Part
 * callbacks turn DPSelectedItem IDs into trade, chat, friend and team requests on
 * GameInstance.Game.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;
using Debug = UnityEngine.Debug;
using GameEngine = AldaRix.GameEngine;

public partial class PlayZone
{
    /// <summary>
    /// True only when the window exists and is visible; a null window counts as not shown.
    /// </summary>
    protected bool IsShowLeaderAttributeWindow()
    {
        bool bShow = true;
        if ((null != LeaderAttributeWindow) && (LeaderAttributeWindow.Visibility == bShow))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// index picks the bottom-menu button that WinTouchPos is taken from: 0 UserAttribBtn, 1
    /// HorsesBtn, and any other value keeps the previous position. Effects on both parts are paused
    /// and child windows cleaned before hiding. The window object is kept, not removed.
    /// </summary>
    protected void CloseLeaderAttributeWindow(int index = 0)
    {
        if (null != LeaderAttributeWindow)
        {
            if (index == 0)
            {
                LeaderAttributeWindow.WinTouchPos = Super.GetObjectCenterPos(BottomMenu.FindName("UserAttribBtn"));
            }
            else if (index == 1)
            {
                LeaderAttributeWindow.WinTouchPos = Super.GetObjectCenterPos(BottomMenu.FindName("HorsesBtn"));
            }

            roleAttributePart.PauseAllEffect(true);
            roleAttributePart.CleanUpChildWindows();
            roleZhanhunPart.PauseAllEffect(true);
            LeaderAttributeWindow.Visibility = false;
        }
    }

    protected void ShowLeaderAttributeWindow(int showPage = 0, bool showPopupGetHorse = false, bool caching = false, int moveleft = 0, int movetop = 0)
    {
    }

    /// <summary>
    /// Reshows only after a pending hide. The stored ticks must be positive, the window must exist
    /// and be hidden, and at least MaxHideLeaderAttributeWindowTicks must have passed since the
    /// stored time.
    /// </summary>
    protected void ReShowLeaderAttributeWindow()
    {
        if (HideLeaderAttributeWindowTicks <= 0)
        {
            return;
        }

        if (null == LeaderAttributeWindow)
        {
            return;
        }

        if (LeaderAttributeWindow.Visibility)
        {
            return;
        }

        double currTicks = Global.GetCorrectLocalTime();
        // Example with a limit of 1000: stored 5000 and now 5600 gives 600, so it keeps waiting;
        // at 6000 the window is shown.
        if ((currTicks - HideLeaderAttributeWindowTicks) < MaxHideLeaderAttributeWindowTicks)
        {
            return;
        }

        // Cleared before showing, so later calls stop at the first check until a new hide time is
        // stored.
        HideLeaderAttributeWindowTicks = 0;

        LeaderAttributeWindow.Visibility = true;
    }

    /// <summary>
    /// Hides the window and calls CloseChildWindow but keeps the window and otherAttributePart, so
    /// the next Show reuses them.
    /// </summary>
    protected void CloseOtherAttributeWindow()
    {
        if (null != OtherAttributeWindow)
        {
            otherAttributePart.CleanUpChildWindows();
            OtherAttributeWindow.Visibility = false;
            CloseChildWindow(OtherAttributeWindow);
        }
    }

    protected void ShowOtherAttributeWindow(string[] dataFields, bool caching = false)
    {
        // An existing window always ends up shown. If it is visible it is closed first and then
        // shown again with the new dataFields, which are reloaded through GetNewData.
        if (null != OtherAttributeWindow)
        {
            if (true == OtherAttributeWindow.Visibility)
            {
                CloseOtherAttributeWindow();
            }

            OtherAttributeWindow.Visibility = true;
            otherAttributePart.DataFields = dataFields;
            otherAttributePart.GetNewData();
        }
        else
        {
            OtherAttributeWindow = U3DUtils.NEW<GChildWindow>();
            InitChildWindow(OtherAttributeWindow, Global.GetLang(string.Empty));
            OtherAttributeWindow.ModalType = GameEngine.Logic.ChildWindowModalType.TransBak;
            OtherAttributeWindow.IsWindow = true;
            // Closing through the window itself also clears Super.GData.OtherRoleData and
            // Global.Data.OtherJingMaiDataList; the -1 callback below only hides and leaves them
            // set.
            OtherAttributeWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseOtherAttributeWindow();
                Super.GData.OtherRoleData = null;
                Global.Data.OtherJingMaiDataList = null;
                return true;
            };

            Root.Children.Add(OtherAttributeWindow);
            // Data fields are assigned and loaded before the callback is wired and the content is
            // set.
            otherAttributePart = U3DUtils.NEW<OtherAttributePart>();
            otherAttributePart.DataFields = dataFields;
            otherAttributePart.GetNewData();
            otherAttributePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
                if (-1 == e.ID)
                {
                    CloseOtherAttributeWindow();
                }
                else if ((1 == e.ID) && (6 == e.Type)) // 与他交易.
                {
                    // Reads RoleID from Super.GData.OtherRoleData, so that data must be loaded
                    // when this branch runs.
                    GameInstance.Game.SpriteGoodsExchange(Super.GData.OtherRoleData.RoleID, 1, -1);
                    CloseOtherAttributeWindow();
                }
                else if (2 == e.ID) // 私聊.
                {
                    // An empty formatted name skips PrivateChat, but the log line and close still
                    // run.
                    string strOtherRoleName = Global.FormatRoleName(Super.GData.OtherRoleData);
                    if (0 < strOtherRoleName.Length)
                    {
                        PrivateChat(strOtherRoleName);
                    }
                    GCDDebug.Log(string.Format("{0}", "私聊"));
                    CloseOtherAttributeWindow();
                }
                else if (3 == e.ID)  // 友好度
                {
                    // e.Type is the wanted friend type, and -1 skips everything. An unknown name
                    // from e.Tag is added with DbID -1. A known entry with a different type is
                    // resent with its DbID and the new type. A matching type only shows a hint.
                    if (-1 != e.Type)
                    {
                        int friendType = e.Type;
                        FriendData findFrienddata = Global.FindFriendData(e.Tag.ToString());
                        if (null == findFrienddata)
                        {
                            GameInstance.Game.SpriteAddFriend(-1, e.Tag.ToString(), friendType);
                        }
                        else
                        {
                            if (findFrienddata.FriendType != friendType)
                            {
                                GameInstance.Game.SpriteAddFriend(findFrienddata.DbID, findFrienddata.OtherRoleName, friendType);
                            }
                            else
                            {
                                // Label defaults to the Public_Friend text; types 1 and 2 replace
                                // it, and any other type keeps the default.
                                string strFriendType = Global.GetLang(Global.GetLanguagesByName("Public_Friend"));
                                if (1 == findFrienddata.FriendType)
                                {
                                    strFriendType = Global.GetLang(Global.GetLanguagesByName("Public_Shield"));
                                }
                                else if (2 == findFrienddata.FriendType)
                                {
                                    strFriendType = Global.GetLang(Global.GetLanguagesByName("Public_Enemy"));
                                }

                                Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_PlayerAlreadyExist")), findFrienddata.OtherRoleName, strFriendType), 10, 3);
                            }
                        }
                    }                    
                }
                else if (5 == e.ID) // 请他入队.
                {
                    // With no current team, SpriteTeam(1, e.GetThingOpt, 0) is sent first. The
                    // name lookup SpriteQueryIDByName is sent in both cases, and the window stays
                    // open.
                    if (null == Global.Data.CurrentTeamData)
                    {
                        GameInstance.Game.SpriteTeam(1, e.GetThingOpt, 0);
                    }

                    GameInstance.Game.SpriteQueryIDByName(e.Tag.ToString(), 1);
                }
            };
            OtherAttributeWindow.SetContent(OtherAttributeWindow.BodyPresenter, otherAttributePart);
            // Top is fixed after the content is set.
            OtherAttributeWindow.Top = 9;

            // With caching the window is built, loaded and then hidden, ready for a later Show.
            if (true == caching)
            {
                OtherAttributeWindow.Visibility = false;
            }
        }
    }

    /// <summary>
    /// True only when the window exists and is visible.
    /// </summary>
    protected bool IsShowSkillWindow()
    {
        bool bShow = true;
        if ((null != SkillWindow) && (SkillWindow.Visibility == bShow))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// WinTouchPos comes from SkillBtn, child windows are cleaned, and the window is hidden before
    /// JugeSkillDegreeHints runs. The window and skillPart are kept.
    /// </summary>
    protected void CloseSkillWindow()
    {
        if (null != SkillWindow)
        {
            SkillWindow.WinTouchPos = Super.GetObjectCenterPos(BottomMenu.FindName("SkillBtn"));
            skillPart.CleanUpChildWindows();
            SkillWindow.Visibility = false;
            this.JugeSkillDegreeHints();
            CloseChildWindow(SkillWindow);
        }
    }

    protected void ShowSkillWindow(int toSelectSkillID = -1, bool caching = false, bool onlyOnce = false)
    {
        if (null != SkillWindow)
        {
            // While a delayed reshow is pending, Show does nothing and leaves the window to
            // ReShowSkillWindow.
            if (HideSkillWindowTicks > 0)
            {
                return;
            }

            if (true == SkillWindow.Visibility)
            {
                CloseSkillWindow();
            }
            else
            {
                // Position is recomputed from the current main window size on every reopen. The
                // offsets +300 and +20 are added to what GetChildLeft and GetChildTop return for a
                // 1000 by 600 area.
                SkillWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 300;
                SkillWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 20;

                SkillWindow.Visibility = true;
                // GChildWindow.ZZ is a shared counter. Each reopen increments it and lifts this
                // window's Z index to it when the counter is higher.
                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > AldaRix.GameEngine.SilverLight.Canvas.GetZIndex(SkillWindow))
                {
                    AldaRix.GameEngine.SilverLight.Canvas.SetZIndex(SkillWindow, GChildWindow.ZZ);
                }

                // onlyOnce reaches the part only on reopen; the first creation uses InitPartData
                // instead.
                skillPart.GetNewData(onlyOnce);
            }
        }
        else
        {
            SkillWindow = U3DUtils.NEW<GChildWindow>();
            SkillWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 300;
            SkillWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 20;
            // Head is 303 by 64 at 0,0; the body starts at top 64, where the head ends, and is 303
            // by 370.
            SkillWindow.HeadLeft = 0;
            SkillWindow.HeadTop = 0;
            SkillWindow.HeadWidth = 303;
            SkillWindow.HeadHeight = 64;
            SkillWindow.BodyLeft = 0;
            SkillWindow.BodyTop = 64;
            SkillWindow.BodyWidth = 303;
            SkillWindow.BodyHeight = 370;
            SkillWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/Jinen.png";
            InitChildWindow(SkillWindow, Global.GetLang("人物技能"));
            SkillWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                CloseSkillWindow();
                return true;
            };
            Root.Children.Add(SkillWindow);
            skillPart = U3DUtils.NEW<SkillPart>();
            skillPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/jn_bak.png"), false, 0);
            // Part is sized 18 narrower and 9 shorter than the body, 285 by 361, and is placed
            // with an offset of 9.
            skillPart.InitPartSize((int)SkillWindow.BodyWidth - 18, (int)SkillWindow.BodyHeight - 9);
            skillPart.InitPartData();
            SkillWindow.SetContent(SkillWindow.BodyPresenter, skillPart, 9);
            if (true == caching)
            {
                SkillWindow.Visibility = false;
            }
        }
    }

    protected void ReShowSkillWindow()
    {
        if (HideSkillWindowTicks <= 0)
        {
            return;
        }

        if (null == SkillWindow)
        {
            return;
        }

        if (SkillWindow.Visibility)
        {
            return;
        }

        double currTicks = Global.GetCorrectLocalTime();
        // Fixed threshold of 1000 instead of a field; e.g. stored 20000 and now 20800 keeps
        // waiting, and at 21000 the window is shown.
        if ((currTicks - HideSkillWindowTicks) < 1000)
        {
            return;
        }

        HideSkillWindowTicks = 0;
        SkillWindow.Visibility = true;
    }

    /// 关闭好友界面.
    /// </summary>
    public void CloseFriendsWindow()
    {
        // Both fields are nulled, so the next Show builds a new window and part instead of
        // toggling.
        if (null != FriendsWindow)
        {
            CloseChildWindow(FriendsWindow);
            FriendsWindow = null;
            friendsPart = null;
        }
    }

    /// 显示好友界面.
    /// </summary>
    public void ShowFriendsWindow(bool caching = false)
    {
        if (null != FriendsWindow)
        {
            // A visible window is closed (and dropped); a hidden one is shown and its data fetched
            // again.
            if (true == FriendsWindow.Visibility)
            {
                CloseFriendsWindow();
            }
            else
            {
                FriendsWindow.Visibility = true;
                friendsPart.GetNewData();
            }
        }
        else
        {
            FriendsWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            FriendsWindow.Modal = true;
            FriendsWindow.IsWindow = true;
            InitChildWindow(FriendsWindow, GameEngine.Logic.Global.GetLang("好友列表"));
            Root.Children.Add(FriendsWindow);
            friendsPart = GameEngine.Logic.U3DUtils.NEW<FriendsPart>();
            friendsPart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                // IDType 1 closes the window and opens the chat box in mode 4. The e.Title command
                // is pre-filled only if the chat box is created by that call.
                if (1 == e.IDType) // 聊天.
                {
                    CloseFriendsWindow();
                    ShowGameChatBoxWindow(4, e.Title);
                }
                else if (-10 == e.IDType) // 取消.
                {
                    CloseFriendsWindow();

                    // 重新在这个界面的时候，则返回到欢迎界面.
                    if (GameMainMenuMediator.openPanelType == typeof(FriendsPart))
                    {
                        GameMainMenuMediator gmMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                        gmMediator.showGameMainPanel();
                    }
                }
            };
            FriendsWindow.SetContent(FriendsWindow.BodyPresenter, friendsPart, 9);

            // Data is loaded now only when not caching. A cached window loads it on its first
            // reopen, when the hidden branch calls GetNewData.
            if (false == caching)
            {
                friendsPart.GetNewData();
            }

            if (true == caching)
            {
                FriendsWindow.Visibility = false;
            }
        }
    }
}
