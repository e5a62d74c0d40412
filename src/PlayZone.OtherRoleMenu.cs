/*
 * Builds the popup menus that act on another player, on a player known only by name, on the local
 * player's team, on line or role switching, and on chat channel filters, each inside a
 * NoBorderWindow placed at given coordinates. Each Show method first closes any open window of its
 * own kind. It then fills a GMenuPart with the items allowed by the current team data and
 * Global.IsHuangDi, sizes the window from the item count and attaches a click delegate. The
 * delegate closes the window, clears its field and passes the item's MenuItemID to the matching
 * Process method, which sends game commands through GameInstance.Game or shows messages. The
 * menuPart field is shared by four of these menus and is replaced each time one of them opens.
 */
using System;
using System.Linq;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using Server.Tools;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 游戏的主游戏
/// </summary>
public partial class PlayZone : BasePlayZone , ISystemHelpPart
{

    #region 菜单
    /// <summary>
    /// 显示玩家菜单窗口
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void ShowOtherRolePopupMenuWindow(int x, int y)
    {
        // Only one popup of this kind exists at a time: an open one is closed, and its field and
        // the shared menuPart are cleared before the new menu is built.
        if (null != this.OtherRolePopupMenuWindow)
        {
            this.CloseNoBorderWindow(this.OtherRolePopupMenuWindow);
            this.OtherRolePopupMenuWindow = null;
            this.menuPart = null;
        }
        // A fresh GMenuPart is made on every call and items are added in array order, so
        // OtherRoleMenuItemNames is read with the same index as OtherRoleMenuItemIDs and must have
        // at least as many entries.
        menuPart = U3DUtils.NEW<GMenuPart>();
        String menuItemBack = "Images/Plate/menu_item_unselected.png";
        for (int i=0;i<this.OtherRoleMenuItemIDs.Length;i++)
        {
            // Indexes 4 and 8 are never added to this menu, whatever the state.
            if (i == 4 || i == 8)
            {
                continue;
            }
            // Besides leadership, the team must have fewer than 5 members; with no team at all the
            // item is hidden.
            if (i == 2) // 只有是队长的时候才可以发送入队邀请
            {
                if (Global.Data.CurrentTeamData == null
                    || Global.Data.CurrentTeamData.LeaderRoleID != Global.Data.roleData.RoleID
                    || Global.Data.CurrentTeamData.TeamRoles.Count >= 5)
                {
                    continue;
                }
            }
            // Index 3 needs both sides: the local player must have no team, and the target in
            // objectFaceID must be an entry in Global.Data.OtherRoles with a TeamID above 0. A
            // target missing from that dictionary hides the item rather than throwing.
            if (i == 3)
            {
                // 有队伍的话,就不显示邀请入会了
                if (Global.Data.CurrentTeamData != null)
                {
                    continue;
                }
                else
                {
                    RoleData findRoleData = null;
                    if (!Global.Data.OtherRoles.ContainsKey(objectFaceID))
                    {
                        continue;
                    }

                    findRoleData = Global.Data.OtherRoles[objectFaceID];
                    if (findRoleData.TeamID <= 0)
                    {
                        continue;
                    }
                }
            }

            // Items 9 and 10 appear only when Global.IsHuangDi is true for the local role.
            if (i == 9 || i == 10) // 做皇帝的人有这个功能
            {
                if (!Global.IsHuangDi(Global.Data.roleData))
                {
                    continue;
                }
            }

            // The ID stored on the item, not the loop index, is what the click delegate later
            // passes to ProcessOtherRoleMenuClick.
            menuPart.AddMenuItem(this.OtherRoleMenuItemIDs[i], menuItemBack, this.OtherRoleMenuItemNames[i]);
        }
        this.OtherRolePopupMenuWindow = U3DUtils.NEW<NoBorderWindow>();
        // BodyLeft and BodyTop at 0 put the body at the window's top-left; Left and Top take the
        // caller's x and y unchanged, with no clamping, unlike the named-player menu.
        this.OtherRolePopupMenuWindow.BodyLeft = 0;
        this.OtherRolePopupMenuWindow.BodyTop = 0;
        this.OtherRolePopupMenuWindow.BodyWidth = 120;
        // The height gives one 21-pixel row per item plus one spare row. For example, 6 items give
        // (6 + 1) * 21 = 147, and the inner part below is then 116 by 143, leaving 2 pixels on
        // each side for the 2,2 content offset.
        this.OtherRolePopupMenuWindow.BodyHeight =  (menuPart.ItemCount +1) * 21;
        this.OtherRolePopupMenuWindow.BodyBackBrush = new SolidColorBrush(0x121718);
        this.OtherRolePopupMenuWindow.BodyBackOpacity = 0.9;
        this.OtherRolePopupMenuWindow.Left = x;
        this.OtherRolePopupMenuWindow.Top = y;
        this.InitNoBorderWindow(this.OtherRolePopupMenuWindow);
        this.Root.Children.Add(this.OtherRolePopupMenuWindow);
        menuPart.InitPartSize((int)(this.OtherRolePopupMenuWindow.BodyWidth - 4), (int)(this.OtherRolePopupMenuWindow.BodyHeight - 4));
        // RenderMenu receives the same 21-pixel row height that was used to compute BodyHeight.
        menuPart.RenderMenu(21);
        // Senders that are not a GMenuItem are ignored. The window is closed and its field cleared
        // before dispatching, so the handler runs with this popup already gone.
        menuPart.MenuItemClick = delegate(System.Object s, EventArgs e)
        {
            GMenuItem menuItem = s as GMenuItem;
            if (null == menuItem)
            {
                return;
            }
            this.CloseNoBorderWindow(this.OtherRolePopupMenuWindow);
            this.OtherRolePopupMenuWindow = null;
            this.ProcessOtherRoleMenuClick(menuItem.MenuItemID);
            
        };
        this.OtherRolePopupMenuWindow.SetContent(this.OtherRolePopupMenuWindow.BodyPresenter, menuPart, 2, 2);
    }
    /// <summary>
    /// 玩家菜单处理
    /// </summary>
    /// <param name="menuID"></param>
    protected void ProcessOtherRoleMenuClick(int menuID)
    {
        
        // menuID is the clicked item's MenuItemID, and an ID with no case does nothing. Most cases
        // act only when ObjectFaceType is GSpriteTypes.Other, using the current target held in
        // objectFaceID and ObjectRoleFace.
        switch (menuID)
        {
            case 0: // 属性
                // The return here ends the method just as the break would.
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    GameInstance.Game.SpriteGetOtherAttrib(this.objectFaceID);
                    return;
                }
                break;
            case 1: // 私聊玩家
                if (null != this.GameChatBox)
                {
                    if (this.ObjectFaceType == GSpriteTypes.Other)
                    {
                        // The chat input is opened prefilled from the "/{0} " pattern with the
                        // target's VSName.
                        this.GameChatBox.ShowInputBox(StringUtil.substitute("/{0} ", this.ObjectRoleFace.VSName), true);
                    }
                }
                break;
            case 2: // 组队
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    // A target already in TeamMode gets an error message instead of a request;
                    // otherwise a TeamCmdTypes.Appy command is sent with the target's id.
                    if (this.ObjectRoleFace.TeamMode)
                    {
                        // 已经组队了
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_AlreadyHaveTeam")), new Object[0]), 0, -1, -1);				
			
                    }
                    else
                    {
                        GameInstance.Game.SpriteTeam((int)TeamCmdTypes.Appy, this.objectFaceID);
                    }
                }
                break;
            case 3: // 入会
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    // Nothing is sent when the target is missing from Global.Data.OtherRoles or
                    // has no TeamID above 0, which is the same test that decided whether the item
                    // was shown.
                    RoleData findRoleData = null;
                    if (Global.Data.OtherRoles.ContainsKey(this.objectFaceID))
                    {
                        findRoleData = Global.Data.OtherRoles[this.objectFaceID];
                        if (findRoleData.TeamID > 0)
                        {
                            // The hint text is shown as soon as the TeamConfirm command is sent,
                            // not when any reply arrives.
                            GameInstance.Game.SpriteTeam((int)TeamCmdTypes.TeamConfirm, this.objectFaceID);
                            Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_TeamRequestAlreadySend")), new Object[0]), 10, 3);
                           
                        }
                    }
                }
                break;
            case 4: // 复制姓名
                try
                {
                    RoleData findRoleData = null;
                    if (Global.Data.OtherRoles.ContainsKey(this.objectFaceID))
                    {
                        findRoleData = Global.Data.OtherRoles[this.objectFaceID];
                    }
                }
                catch(Exception ex)
                {
                    GCDDebug.LogException(ex);
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_SystemClipboardError")), new Object[0]), 0, -1, -1);
                }
                break;
            case 5: // 交换
                // Exchange additionally needs the target's ObjectRoleFace.Visibility to be true.
                if (this.ObjectFaceType == GSpriteTypes.Other && this.ObjectRoleFace.Visibility )
                {
                    GameInstance.Game.SpriteGoodsExchange(this.objectFaceID, 1, -1);
                }
                break;
            case 6: // 好友
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    // 看看是否存在这个关系？
                    FriendData findData = Global.FindFriendData(this.ObjectRoleFace.VSName);
                    // There are three outcomes. With no stored record, a new one is requested with
                    // -1 in place of a DbID. With a record whose FriendType is not 0, that
                    // record's DbID is resent as a friend entry. Otherwise an error names the
                    // player and a label picked from FriendType.
                    if (findData == null)
                    {
                        GameInstance.Game.SpriteAddFriend(-1, this.ObjectRoleFace.VSName, (int)FriendDataType.Friend);
                    }
                    else if (findData.FriendType != 0) // 已经有这个数据了
                    {
                        GameInstance.Game.SpriteAddFriend(findData.DbID, findData.OtherRoleName, (int)FriendDataType.Friend);
                    }
                    else
                    {
                        // The label starts as the friend text and is replaced by the shield or
                        // enemy text when FriendType equals Block or Enemy. It fills the second
                        // slot of the Public_PlayerAlreadyExist message, after VSName.
                        String attention = Global.GetLang(Global.GetLanguagesByName("Public_Friend"));
                        if(findData.FriendType == (int)FriendDataType.Block)
                        {
                            attention = Global.GetLang(Global.GetLanguagesByName("Public_Shield"));
                        }
                        else if (findData.FriendType == (int)FriendDataType.Enemy)
                        {
                            attention = Global.GetLang(Global.GetLanguagesByName("Public_Enemy"));
                        }
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_PlayerAlreadyExist")), new Object[] { this.ObjectRoleFace.VSName, attention }), 0, -1, -1);
                    }
                }
                break;
            case 7: // 黑名单
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    // This follows the same three outcomes as the friend case, aimed at
                    // FriendDataType.Block: a missing record is created, a record of any other
                    // type is moved to Block by its DbID, and an existing Block record only
                    // produces the already-exists message.
                    FriendData findData = Global.FindFriendData(this.ObjectRoleFace.VSName);
                    if (findData == null)
                    {
                        GameInstance.Game.SpriteAddFriend(-1, this.ObjectRoleFace.VSName, (int)FriendDataType.Block);
                    }
                    else if (findData.FriendType != (int)FriendDataType.Block) // 已经有这个数据了
                    {
                        GameInstance.Game.SpriteAddFriend(findData.DbID, findData.OtherRoleName, (int)FriendDataType.Block);
                    }
                    else
                    {
                        String attention = Global.GetLang(Global.GetLanguagesByName("Public_Friend"));
                        if (findData.FriendType == (int)FriendDataType.Block)
                        {
                            attention = Global.GetLang(Global.GetLanguagesByName("Public_Shield"));
                        }
                        else if (findData.FriendType == (int)FriendDataType.Enemy)
                        {
                            attention = Global.GetLang(Global.GetLanguagesByName("Public_Enemy"));
                        }
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_PlayerAlreadyExist")), new Object[] { this.ObjectRoleFace.VSName, attention }), 0, -1, -1);
                    }
                }
                break;
            case 8: // 交易
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    // Trading goes through ProcessMarketEvent with TradeTypes.PlayerTrade, the
                    // target id and name, rather than through a direct game command.
                    this.ProcessMarketEvent((int)TradeTypes.PlayerTrade, this.objectFaceID, this.ObjectRoleFace.VSName);
                }
                break;
            case 9: // 设为皇妃
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    RoleData findRoleData = null;
                    // A target absent from Global.Data.OtherRoles is ignored silently. Otherwise,
                    // HuangHou above 0 blocks the request with a message built from literal text
                    // passed to Global.GetLang rather than from a language key.
                    if (Global.Data.OtherRoles.ContainsKey(this.objectFaceID))
                    {
                        findRoleData = Global.Data.OtherRoles[this.objectFaceID];
                        // 看看是否是皇妃
                        if (findRoleData.HuangHou <= 0)
                        {
                            GameInstance.Game.SpriteAddHuangFei(this.objectFaceID, this.ObjectRoleFace.VSName);
                        }
                        else
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang("【{0}】已经是皇妃了"), this.ObjectRoleFace.VSName), 0, -1, -1);
                        }
                    }
                }
                break;
            case 10: // 送往牢房
                if (this.ObjectFaceType == GSpriteTypes.Other)
                {
                    GameInstance.Game.SpriteSendToLaoFang(this.objectFaceID, this.ObjectRoleFace.VSName);
                }
                break;
            case 11: // 发送邮件
                // Opens the email window addressed to ObjectRoleFace.VSName, with false as the
                // first argument.
                this.ShowEmailWindow(false, this.ObjectRoleFace.VSName);
                break;
        }
    }

    /// <summary>
    /// 显示格式化之后的玩家角色菜单
    /// </summary>
    /// <param name="x">位置X</param>
    /// <param name="y">位置Y</param>
    /// <param name="otherName">要操作的角色名称</param>
    public void ShowFormatedRoleMenuWindow(int x, int y, String otherName)
    {
        // This mirrors the other-role menu but targets a player by name only, so filters that need
        // the target's RoleData are absent.
        if (null != this.FormatedRoleMenuWindow)
        {
            this.CloseNoBorderWindow(this.FormatedRoleMenuWindow);
            this.FormatedRoleMenuWindow = null;
            this.menuPart = null;
        }
        menuPart = U3DUtils.NEW<GMenuPart>();
        // The name is kept in menuPart.Tag and read back by the click delegate, so no separate
        // field holds it.
        menuPart.Tag = otherName;
        String menuItemBack = "Images/Plate/menu_item_unselected.png";
        for (int i=0;i<this.FormatedRoleMenuItemIDs.Length;i++)
        {
            if (i == 4 || i == 8)
            {
                continue;
            }
            if (i == 2) // 只有是队长的时候才可以发送入队邀请
            {
                if (Global.Data.CurrentTeamData == null
                    || Global.Data.CurrentTeamData.LeaderRoleID != Global.Data.roleData.RoleID
                    || Global.Data.CurrentTeamData.TeamRoles.Count >= 5)
                {
                    continue;
                }
            }
            // Without a RoleData for the target, index 3 is hidden only when the local player has
            // a team; the target's TeamID is not checked here.
            if (i == 3)
            {
                // 有队伍的话,就不显示邀请入会了
                if (Global.Data.CurrentTeamData != null)
                {
                    continue;
                }
            }
            if (i == 9 || i == 10) // 做皇帝的人有这个功能
            {
                if (!Global.IsHuangDi(Global.Data.roleData))
                {
                    continue;
                }
            }
            menuPart.AddMenuItem(this.FormatedRoleMenuItemIDs[i], menuItemBack, this.FormatedRoleMenuItemNames[i]);
        }
        this.FormatedRoleMenuWindow = U3DUtils.NEW<NoBorderWindow>();
        this.FormatedRoleMenuWindow.BodyWidth = 120;
        this.FormatedRoleMenuWindow.BodyHeight = (menuPart.ItemCount + 1) * 21;
        this.FormatedRoleMenuWindow.BodyBackBrush = new SolidColorBrush(0x121718);
        this.FormatedRoleMenuWindow.BodyBackOpacity = 0.9;
        // The window is pulled up so its body fits inside GlobalMainWindow's height. For
        // ActualHeight 600, y 550 and BodyHeight 147, 600 - 550 = 50 is under 147, so y becomes
        // 453. Only the vertical position is clamped; x is used as given.
        if (Global.GlobalMainWindow.ActualHeight - y < this.FormatedRoleMenuWindow.BodyHeight)
        {
            y = (int)(Global.GlobalMainWindow.ActualHeight - this.FormatedRoleMenuWindow.BodyHeight);
        }
        // Position is set through Canvas.SetLeft and SetTop here, whereas the other menus assign
        // Left and Top on the window.
        Canvas.SetLeft(this.FormatedRoleMenuWindow, x);
        Canvas.SetTop(this.FormatedRoleMenuWindow, y);
        this.InitNoBorderWindow(this.FormatedRoleMenuWindow);
        this.Root.Children.Add(this.FormatedRoleMenuWindow);
        menuPart.InitPartSize((int)(this.FormatedRoleMenuWindow.BodyWidth - 4), (int)(this.FormatedRoleMenuWindow.BodyHeight - 4));
        menuPart.RenderMenu(21);

        menuPart.MenuItemClick = delegate(System.Object s, EventArgs e)
        {
            GMenuItem menuItem = s as GMenuItem;
            if (null == menuItem)
            {
                return;
            }
            this.CloseNoBorderWindow(this.FormatedRoleMenuWindow);
            this.FormatedRoleMenuWindow = null;
            // menuPart is the shared field, read when the click fires, so Tag comes from whichever
            // GMenuPart that field holds at that moment. The cast with as yields null for anything
            // that is not a String.
            this.ProcessFormatedRoleMenuClick(menuItem.MenuItemID, menuPart.Tag as String);
            
        };
        this.FormatedRoleMenuWindow.SetContent(this.FormatedRoleMenuWindow.BodyPresenter, menuPart, 2, 2);
    }

    /// <summary>
    /// 菜单处理
    /// </summary>
    /// <param name="menuID"></param>
    /// <param name="otherName"></param>
    protected void ProcessFormatedRoleMenuClick(int menuID, String otherName)
    {
        // A null or empty name, including a Tag that was not a String, ends the method before any
        // command is sent.
        if (String.IsNullOrEmpty(otherName))
        {
            return;
        }

        FriendData findData = null;
        // Actions that need a role id send SpriteQueryIDByName with a PlayZoneQueryRoleID value
        // naming the pending action, instead of acting at once. Chat, friend, block and email work
        // from the name directly.
        switch (menuID)
        {
            case 0: // 属性
                // 发送查找角色ID
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Attrib);
                break;
            case 1: // 私聊玩家
                if (null != this.GameChatBox)
                {
                    this.GameChatBox.ShowInputBox(StringUtil.substitute("/{0} ", otherName), true);
                }
                break;
            case 2: // 组队
                // 发送查找角色ID
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Team);
                break;
            case 3: // 入会
                // 发送查找角色ID
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Join);
                break;
            case 4: // 复制姓名
                try
                {
                }
                catch (Exception ex)
                {
                    GCDDebug.LogException(ex);
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_SystemClipboardError")), new Object[0]), 0, -1, -1);
                }
                break;
            case 5: // 交换
                // 发送查找角色ID
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Exchg);
                break;
            case 6: // 设为好友
                // This uses the same three-way friend logic as ProcessOtherRoleMenuClick, keyed by
                // otherName instead of the target's VSName.
                findData = Global.FindFriendData(otherName);
                if (findData == null)
                {
                    GameInstance.Game.SpriteAddFriend(-1, otherName, (int)FriendDataType.Friend);
                }
                else if (findData.FriendType != 0) // 已经有这个数据了
                {
                    GameInstance.Game.SpriteAddFriend(findData.DbID, findData.OtherRoleName, (int)FriendDataType.Friend);
                }
                else
                {
                    String attention = Global.GetLang(Global.GetLanguagesByName("Public_Friend"));
                    if (findData.FriendType == (int)FriendDataType.Block)
                    {
                        attention = Global.GetLang(Global.GetLanguagesByName("Public_Shield"));
                    }
                    else if (findData.FriendType == (int)FriendDataType.Enemy)
                    {
                        attention = Global.GetLang(Global.GetLanguagesByName("Public_Enemy"));
                    }
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_PlayerAlreadyExist")), new Object[] { otherName, attention }), 0, -1, -1);
                }
                break;
            case 7: // 设为黑名单
                // The block logic matches the other-role menu: create the record when missing,
                // move it by DbID when it is of another type, and report when it is already Block.
                findData = Global.FindFriendData(otherName);
                if (findData == null)
                {
                    GameInstance.Game.SpriteAddFriend(-1, otherName, (int)FriendDataType.Block);
                }
                else if (findData.FriendType != (int)FriendDataType.Block) // 已经有这个数据了
                {
                    GameInstance.Game.SpriteAddFriend(findData.DbID, otherName, (int)FriendDataType.Block);
                }
                else
                {
                    String attention = Global.GetLang(Global.GetLanguagesByName("Public_Friend"));
                    if (findData.FriendType == (int)FriendDataType.Block)
                    {
                        attention = Global.GetLang(Global.GetLanguagesByName("Public_Shield"));
                    }
                    else if (findData.FriendType == (int)FriendDataType.Enemy)
                    {
                        attention = Global.GetLang(Global.GetLanguagesByName("Public_Enemy"));
                    }
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_PlayerAlreadyExist")), new Object[] { otherName, attention }), 0, -1, -1);
                }
                break;
            case 8: // 加入交易
                // 发送查找角色ID
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Market);
                break;
            case 9: // 设为皇妃
                // The last two query options carry Queen and Prison; as with the other queries,
                // nothing else happens here.
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Queen);
                break;
            case 10: // 送往牢房
                GameInstance.Game.SpriteQueryIDByName(otherName, (int)PlayZoneQueryRoleID.Prison);
                break;
            case 11: // 发送邮件
                this.ShowEmailWindow(false, otherName);
                break;
        }
    }

    /// <summary>
    /// 显示自己是队长的时候的自己的菜单
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void ShowLeaderPopupMenuWindow(int x, int y)
    {
        // This uses the same close-then-rebuild pattern as the other menus and shares the menuPart
        // field.
        if (null != this.LeaderPopupMenuWindow)
        {
            this.CloseNoBorderWindow(this.LeaderPopupMenuWindow);
            this.LeaderPopupMenuWindow = null;
            this.menuPart = null;
        }
        menuPart = U3DUtils.NEW<GMenuPart>();
        String menuItemBack = "Images/Plate/menu_item_unselected.png";
        for (int i=0;i<this.LeaderMenuItemIDs.Length;i++)
        {
            // Index 0 is never added, so this menu offers at most the items at indexes 1 and 2.
            if (i == 0)
            {
                continue;
            }
            if (i == 1) // 解散队伍，必须是队长
            {
                if (Global.Data.CurrentTeamData == null
                    || Global.Data.CurrentTeamData.LeaderRoleID != Global.Data.roleData.RoleID)
                {
                    continue;
                }
            }
            // Index 2 needs only membership in a team, not leadership.
            if (i == 2)
            {
                if (Global.Data.CurrentTeamData == null)
                {
                    continue; // 没有队伍
                }
            }
            menuPart.AddMenuItem(this.LeaderMenuItemIDs[i], menuItemBack, this.LeaderMenuItemNames[i]);
        }
        this.LeaderPopupMenuWindow = U3DUtils.NEW<NoBorderWindow>();
        this.LeaderPopupMenuWindow.Left = x;
        this.LeaderPopupMenuWindow.Top = y;
        this.LeaderPopupMenuWindow.BodyLeft = 0;
        this.LeaderPopupMenuWindow.BodyTop = 0;
        this.LeaderPopupMenuWindow.BodyWidth = 120;
        // With both items shown, BodyHeight is (2 + 1) * 21 = 63.
        this.LeaderPopupMenuWindow.BodyHeight =  (menuPart.ItemCount +1) * 21;
        this.LeaderPopupMenuWindow.BodyBackBrush = new SolidColorBrush(0x121718);
        this.LeaderPopupMenuWindow.BodyBackOpacity = 0.9;
        // Here the part is sized and rendered before the window is initialised and added to Root,
        // the reverse of the order in the other-role menu.
        menuPart.InitPartSize((int)(this.LeaderPopupMenuWindow.BodyWidth - 4), (int)(this.LeaderPopupMenuWindow.BodyHeight - 4));
        menuPart.RenderMenu(21);
        this.InitNoBorderWindow(this.LeaderPopupMenuWindow);
        this.Root.Children.Add(this.LeaderPopupMenuWindow);
        
		menuPart.MenuItemClick = delegate(System.Object s, EventArgs e)
        {
            GMenuItem menuItem = s as GMenuItem;
            if (null == menuItem)
            {
                return;
            }
            this.CloseNoBorderWindow(this.LeaderPopupMenuWindow);
            this.LeaderPopupMenuWindow = null;
            this.ProcessLeaderMenuClick(menuItem.MenuItemID);
            
        };
        this.LeaderPopupMenuWindow.SetContent(this.LeaderPopupMenuWindow.BodyPresenter, menuPart, 2, 2);
    }


    /// <summary>
    /// 菜单处理
    /// </summary>
    /// <param name="menuID"></param>
    protected void ProcessLeaderMenuClick(int menuID)
    {
        // Cases 1 and 2 repeat the show-time checks on Global.Data.CurrentTeamData, so a command
        // is sent only if the condition still holds when the item is clicked. Both pass 0 as the
        // second argument to SpriteTeam.
        switch (menuID)
        {
            case 0:
                try
                {
                }
                catch (Exception ex)
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("Public_SystemClipboardError")), new Object[0]), 0, -1, -1);
                    GCDDebug.LogException(ex);
                }
                break;
            case 1: // 解散队伍
                if (Global.Data.CurrentTeamData != null && Global.Data.CurrentTeamData.LeaderRoleID == Global.Data.roleData.RoleID)
                {
                    GameInstance.Game.SpriteTeam((int)TeamCmdTypes.Delete, 0);
                }
                break;
            case 2://请求队长
                if (Global.Data.CurrentTeamData != null)
                {
                    GameInstance.Game.SpriteTeam((int)TeamCmdTypes.RequestLeader, 0);
                }
                break;
            default:
                break;
        }
       
    }
    #endregion 菜单

    #region 切换界面的菜单
    /// <summary>
    /// 显示切换线路窗口
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void ShowChangeServerLineMenuWindow(int x, int y)
    {
        if (null != this.ChangeServerLineMenuWindow)
        {
            this.CloseNoBorderWindow(this.ChangeServerLineMenuWindow);
            this.ChangeServerLineMenuWindow = null;
            this.menuPart = null;
        }
        this.ChangeServerLineMenuWindow = U3DUtils.NEW<NoBorderWindow>();
        this.ChangeServerLineMenuWindow.Left = x;
        this.ChangeServerLineMenuWindow.Top = y;
        this.ChangeServerLineMenuWindow.BodyLeft = 0;
        this.ChangeServerLineMenuWindow.BodyTop = 0;
        this.ChangeServerLineMenuWindow.BodyWidth = 120;
        // The height is fixed at 3 rows of 21 pixels (63) for the two items, matching the (count +
        // 1) * 21 rule used by the other menus.
        this.ChangeServerLineMenuWindow.BodyHeight = 3 * 21;
        this.ChangeServerLineMenuWindow.BodyBackBrush = new SolidColorBrush(0x121718);
        this.ChangeServerLineMenuWindow.BodyBackOpacity = 0.9;
        this.InitNoBorderWindow(this.ChangeServerLineMenuWindow);
        this.Root.Children.Add(this.ChangeServerLineMenuWindow);
        // Unlike the other menus, the window is added to Root before the part is created, and the
        // part is sized before its items are added. Item IDs 0 and 1 are fixed here.
        menuPart = U3DUtils.NEW<GMenuPart>();
        menuPart.InitPartSize((int)(this.ChangeServerLineMenuWindow.BodyWidth - 4), (int)(this.ChangeServerLineMenuWindow.BodyHeight - 4));
        String menuItemBack = "Images/Plate/menu_item_unselected.png";
        menuPart.AddMenuItem(0, menuItemBack, Global.GetLang("切换线路"));
        menuPart.AddMenuItem(1, menuItemBack, Global.GetLang("切换角色"));
        menuPart.RenderMenu(21);
		// Whichever item is chosen, the delegate ends by closing the window and clearing its
		// field.
		menuPart.MenuItemClick = delegate(System.Object s, EventArgs e)
        {
            GMenuItem menuItem = s as GMenuItem;
            if (null == menuItem)
            {
                return;
            }

            if (menuItem.MenuItemID == 0) // 切换线路
            {
            }
            else if (menuItem.MenuItemID == 1) // 切换角色
            {
            }
            this.CloseNoBorderWindow(this.ChangeServerLineMenuWindow);
            this.ChangeServerLineMenuWindow = null;
          
        };
        this.ChangeServerLineMenuWindow.SetContent(this.ChangeServerLineMenuWindow.BodyPresenter, menuPart, 2, 2);
    }
    #endregion
    #region 聊天频道开启的窗口


    /// <summary>
    /// 显示聊天过滤菜单
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void ShowChatChannelFilterWindow(int x, int y)
    {
        // This menu keeps its content in chatChannelFilterPart rather than the shared menuPart, so
        // opening it does not replace the part used by the other menus.
        if (null != this.ChatChannelFilterWindow)
        {
            this.CloseNoBorderWindow(this.ChatChannelFilterWindow);
            this.ChatChannelFilterWindow = null;
            this.chatChannelFilterPart = null;
        }
        this.ChatChannelFilterWindow = U3DUtils.NEW<NoBorderWindow>();
        this.ChatChannelFilterWindow.Left = x;
        this.ChatChannelFilterWindow.Top = y;

        this.ChatChannelFilterWindow.BodyLeft = 0;
        this.ChatChannelFilterWindow.BodyTop = 0;
        this.ChatChannelFilterWindow.BodyWidth = 117;
        // The size is fixed at 117 by 135 rather than derived from an item count.
        this.ChatChannelFilterWindow.BodyHeight = 135;

        this.ChatChannelFilterWindow.BodyBackBrush = new SolidColorBrush(ColorSL.FromArgb(255, 28, 40, 48));
        // With opacity 0.01, the ARGB background set above is nearly invisible.
        this.ChatChannelFilterWindow.BodyBackOpacity = 0.01;
        this.InitNoBorderWindow(this.ChatChannelFilterWindow);
        this.Root.Children.Add(this.ChatChannelFilterWindow);

        chatChannelFilterPart = U3DUtils.NEW<ChatChannelFilterPart>();
        
        // No click delegate is attached here; the ChatChannelFilterPart is placed at offset 2,2 in
        // the body presenter.
        this.ChatChannelFilterWindow.SetContent(this.ChatChannelFilterWindow.BodyPresenter, chatChannelFilterPart, 2, 2);
    }

#endregion
}
