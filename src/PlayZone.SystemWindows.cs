/*
 * Builds, shows, hides and tears down the PlayZone child windows, each one a GChildWindow paired
 * with a content part that is added to Root.Children and set as the window's body. Each Show
 * method builds its window on first use, wires the window's ChildWindowClose and the part's
 * DPSelectedItem back to the matching Close logic, sizes the part, and loads its data. Some Close
 * methods null the window and part fields, so the next Show builds everything again. Others only
 * hide the window, so a later Show reuses it, raises it through the shared static GChildWindow.ZZ
 * counter and refreshes its data.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

public partial class PlayZone
{
  #region 镖局
  /// <summary>
  /// Tears down both the window and its part. The null check makes a repeated call a no-op. Calling
  /// yabiaoPart.Destroy relies on ShowYabiaoWindow always setting the window and the part together.
  /// </summary>
  protected void CloseYabiaoWindow()
  {
    if(null != YabiaoWindow)
    {
      CloseChildWindow(YabiaoWindow);
      YabiaoWindow = null;
      yabiaoPart.Destroy();
      yabiaoPart = null;
    }
  }
  /// <summary>
  /// When the window already exists this returns without toggling or raising it. The head occupies
  /// 604x64 at the top and the body starts at y=64 with a size of 604x331.
  /// </summary>
  protected void ShowYabiaoWindow()
  {
    if (null != YabiaoWindow)
    {
        return;
    }
    YabiaoWindow = U3DUtils.NEW<GChildWindow>();
    YabiaoWindow.HeadLeft = 0;
    YabiaoWindow.HeadTop = 0;
    YabiaoWindow.HeadWidth = 604;
    YabiaoWindow.HeadHeight = 64;
    YabiaoWindow.BodyLeft = 0;
    YabiaoWindow.BodyTop = 64;
    YabiaoWindow.BodyWidth = 604;
    YabiaoWindow.BodyHeight = 331;
    InitChildWindow(YabiaoWindow, Global.GetLang("押镖"));
    // Routes the window's own close through CloseYabiaoWindow, so the window field and the part
    // field are cleared together.
    YabiaoWindow.ChildWindowClose = delegate(object s, EventArgs e)
    {
        CloseYabiaoWindow();
        return true;
    };
    this.Root.Children.Add(YabiaoWindow);

    this.yabiaoPart = U3DUtils.NEW<YabiaoPart>();
    this.yabiaoPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/yabiao_bak.png"));
    // Selection ID 0 closes this window before opening the next one with the current role's
    // YaBiaoID. Any other ID is ignored.
    this.yabiaoPart.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
    {
        if (e.ID == 0)
        {
            CloseYabiaoWindow();
            // 投保
            ShowToubaoWindow(Global.Data.roleData.MyYaBiaoData.YaBiaoID);
        }
    };

    // The part is inset from the body: 604-18 gives 586 wide and 331-9 gives 322 tall. SetContent
    // below places it at a horizontal offset of 9.0.
    this.yabiaoPart.InitPartSize((int)YabiaoWindow.BodyWidth - 18, (int)YabiaoWindow.BodyHeight - 9);
    this.yabiaoPart.InitPartData();
    YabiaoWindow.SetContent(YabiaoWindow.BodyPresenter, yabiaoPart, 9.0, 0.0, true);
    YabiaoWindow.Visibility = true;
  }

  /// <summary>
  /// Follows the same teardown pattern as CloseYabiaoWindow, clearing ToubaoWindow and destroying
  /// toubaoPart.
  /// </summary>
  protected void CloseTouBaoWindow()
  {
    if (null != ToubaoWindow)
    {
      CloseChildWindow(ToubaoWindow);
      ToubaoWindow = null;
      toubaoPart.Destroy();
      toubaoPart = null;
    }
  }
  protected void ShowToubaoWindow(int yaBiaoID)
  {
  }
  #endregion

  #region 副本传送
  /// <summary>
  /// Only hides the window after clearing the part's child windows. RepetitionWindow and
  /// repetitionPart stay alive, so ShowRepetitionWindow takes its reuse path next time.
  /// </summary>
  protected void CloseRepetitionWindow()
  {
      if (null != RepetitionWindow)
      {
          repetitionPart.CleanUpChildWindows();
          RepetitionWindow.Visibility = false;
      }
  }
  /// <summary>
  /// On the reuse path this re-shows the existing window for the given npcID. With caching true a
  /// first call builds the window but leaves it hidden.
  /// </summary>
  protected void ShowRepetitionWindow(int npcID = 0, bool caching = false)
  {
      if (null != RepetitionWindow)
      {
          // When the window is already showing, the auto-play window is closed before the window
          // is shown again.
          if (RepetitionWindow.Visibility)
          {                 
              CloseAutoPlayWindow();
          }
          RepetitionWindow.Visibility = true;
          LimitChildWindowRange(RepetitionWindow);
          #region 将窗口放到最前(需要调整子窗口状态，否则子窗口无法响应消息)
          // ZZ is shared by all child windows. It is incremented on every call and applied only
          // when it exceeds the window's current Z, so the window ends up above any window raised
          // earlier. For example, ZZ 10 becomes 11, and a window at Z 5 is set to 11.
          ++GChildWindow.ZZ;
          if (GChildWindow.ZZ > Canvas.GetZIndex(RepetitionWindow))
          {
              Canvas.SetZIndex(RepetitionWindow, GChildWindow.ZZ);
          }
          #endregion
          // The new NPC is assigned before ResetGetNewData and GetNewData, so the reloaded data
          // belongs to that NPC.
          repetitionPart.NpcID = npcID;
          repetitionPart.ResetGetNewData();
          repetitionPart.GetNewData();
          return;
      }

      RepetitionWindow = U3DUtils.NEW<GChildWindow>();

      RepetitionWindow.HeadLeft = 0.0;
      RepetitionWindow.HeadTop = 0.0;
      RepetitionWindow.HeadWidth = 604.0;
      RepetitionWindow.HeadHeight = 64.0;
      RepetitionWindow.BodyLeft = 0.0;
      RepetitionWindow.BodyTop = 64.0;
      RepetitionWindow.BodyWidth = 604.0;
      RepetitionWindow.BodyHeight = 261.0;
      RepetitionWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/FubenChuansong.png";
      
      InitChildWindow(RepetitionWindow, Global.GetLang("副本传送"));
      RepetitionWindow.ChildWindowClose = delegate(object s, EventArgs e)
      {
          CloseRepetitionWindow();
          return true;
      };
      
      Root.Children.Add(RepetitionWindow);
      
      repetitionPart = U3DUtils.NEW<RiChangFuBenPart>();
      repetitionPart.NpcID = npcID;
      repetitionPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageString("richangHuodongRichangFuben_bak.jpg"));
      RepetitionWindow.SetContent(RepetitionWindow.BodyPresenter, repetitionPart, 9.0, 0.0, true);
      
      if (!caching)
      {
          repetitionPart.NpcID = npcID;
      }

      // A cached build stays hidden. The next ShowRepetitionWindow call finds the window non-null
      // and shows it through the reuse path.
      if (caching) { RepetitionWindow.Visibility = false; }
  }
  #endregion

  #region 自动设置
  /// <summary>
  /// Drops both references, so the next build starts fresh. Unlike the other Close methods,
  /// autoPart gets no Destroy call.
  /// </summary>
  protected void CloseAutoPlayWindow()
  {
    if (null != AutoPlayWindow)
    {
      CloseChildWindow(AutoPlayWindow);
      AutoPlayWindow = null;
      autoPart = null;
    }
  }
  /// <summary>
  /// mingXiangPart doubles as the "already open" flag, so repeated calls do nothing until it is
  /// cleared. The window is kept only in a local variable that the selection delegate captures.
  /// </summary>
  public void ShowMingXiangWindow()
  {
      if (null == mingXiangPart)
      {
          GChildWindow mingXiangWindow = null;
          mingXiangPart = U3DUtils.NEW<MingXiangPart>();    
          // AddChildWindow creates and attaches the window with a TransBak modal background. The
          // part is sized afterwards with InitPartSize and no arguments.
          mingXiangWindow = AddChildWindow(mingXiangPart, ChildWindowModalType.TransBak);
          mingXiangPart.InitPartSize();                              
          mingXiangPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
                // ID 1 opens the recharge window and leaves this one open. Any other ID closes the
                // window, destroys its Unity GameObject and clears mingXiangPart, so the next
                // ShowMingXiangWindow call builds a new one.
                if (e.ID == 1)
                {
                    ShowChongZhiWindow();
                }
                else
                {
                    CloseChildWindow(mingXiangWindow);
                    UnityEngine.Object.Destroy(mingXiangWindow.gameObject);
                    mingXiangPart = null;
                }
            };
      }
  }
  /// <summary>
  /// Delegates to ShowSystemSettingWindow with 4. ShowSystemSetting uses the same window with 0.
  /// </summary>
  protected void ShowAutoPlayWindow(bool caching = false)
  {
    ShowSystemSettingWindow(4);
  }
  #endregion

  #region 系统设置
  protected void ShowSystemSetting(bool caching = false)
  {
    ShowSystemSettingWindow(0);
  }
  #endregion

  #region 物品合成
  /// <summary>
  /// Closes the window, then clears the part's child windows before the part reference is dropped,
  /// and then hides the window. SyntesizeWindow itself stays non-null.
  /// </summary>
  protected void CloseSyntesizeWindow()
  {
    if (null != SyntesizeWindow)
    {
      CloseChildWindow(SyntesizeWindow);
      this.synthesizePart.CleanUpChildWindows();
      synthesizePart = null;
      SyntesizeWindow.Visibility = false;
    }
  }
  /// <summary>
  /// Acts as a toggle on an existing window: if it is visible it closes, and if it is hidden it is
  /// shown, raised and switched to typeID. A fresh build is modal, sets no explicit head or body
  /// sizes, and gives the part the whole body at offset 0.
  /// </summary>
  public void ShowSyntesizeWindow(bool caching = false, int typeID = 0)
  {
    if (null != SyntesizeWindow)
    {
        if (SyntesizeWindow.Visibility)
        {
            CloseSyntesizeWindow();
        }
        else
        {
          SyntesizeWindow.Visibility = true;
          #region 将窗口放到最前(需要调整子窗口状态，否则子窗口无法响应消息)
          ++GChildWindow.ZZ;
          if (GChildWindow.ZZ > Canvas.GetZIndex(SyntesizeWindow))
          {
            Canvas.SetZIndex(SyntesizeWindow, GChildWindow.ZZ);
          }
          #endregion
          synthesizePart.SelectType(typeID);
        }
        return;
    }

    SyntesizeWindow = U3DUtils.NEW<GChildWindow>();
    SyntesizeWindow.Modal = true;
    SyntesizeWindow.IsWindow = true;

    InitChildWindow(SyntesizeWindow, Global.GetLang("物品合成"));
    SyntesizeWindow.ChildWindowClose = delegate(object s, EventArgs e)
    {
      CloseSyntesizeWindow();
      return true;
    };

    this.Root.Children.Add(SyntesizeWindow);

    synthesizePart = U3DUtils.NEW<SynthesizePart>();
    SyntesizeWindow.SetContent(SyntesizeWindow.BodyPresenter, synthesizePart, 0.0, 0.0, true);

    synthesizePart.InitPartSize((int)SyntesizeWindow.BodyWidth, (int)SyntesizeWindow.BodyHeight);
    synthesizePart.InitPartData();
    // The initial type is selected only after InitPartSize and InitPartData have run.
    synthesizePart.SelectType(typeID);

    synthesizePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
    {
      // ID -1 closes the window. When the main menu mediator records SynthesizePart as its open
      // panel, the mediator is fetched from the Facade and its main panel is shown again. Every ID
      // returns true.
      if (e.ID == -1)
      {
        CloseSyntesizeWindow();
        if (GameMainMenuMediator.openPanelType == typeof(SynthesizePart))
        {
            GameMainMenuMediator callback = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
            callback.showGameMainPanel();
        }
      }
      return true;
    };
    // The part's callback closes the window whatever event it receives.
    synthesizePart.callback = delegate(object s, DPSelectedItemEventArgs e)
    {
        CloseSyntesizeWindow();
        return;
    };
    if (caching) { SyntesizeWindow.Visibility = false; }
  }
  #endregion

  #region 错误信息
  /// <summary>
  /// 弹出窗口，显示错误信息
  /// </summary>
  protected void ShowAppErrMessageWindow()
  {

    // Any existing error window is closed and dropped first, so each call replaces the window
    // instead of stacking another one.
    if (null != AppErrMessageWindow)
    {
      CloseChildWindow(AppErrMessageWindow);
      AppErrMessageWindow = null;
      appErrMessagePart = null;
    }
    AppErrMessageWindow = U3DUtils.NEW<GChildWindow>();

    // Centres the window in the main window using its full size: 304 wide, and 394 tall, which is
    // the 64 head plus the 330 body.
    AppErrMessageWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 304);
    AppErrMessageWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 394);

    AppErrMessageWindow.HeadLeft = 0;
    AppErrMessageWindow.HeadTop = 0;
    AppErrMessageWindow.HeadWidth = 304;
    AppErrMessageWindow.HeadHeight = 64;
    AppErrMessageWindow.BodyLeft = 0;
    AppErrMessageWindow.BodyTop = 64;
    AppErrMessageWindow.BodyWidth = 304;
    AppErrMessageWindow.BodyHeight = 330;
    InitChildWindow(AppErrMessageWindow, Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_ErrorInfo")));
    // Closes the sender and clears both fields, so the next call's pre-check finds nothing to
    // close.
    AppErrMessageWindow.ChildWindowClose = delegate(object s, EventArgs e)
    {
      CloseChildWindow(s as GChildWindow);
      AppErrMessageWindow = null;
      appErrMessagePart = null;
      return true;
    };
    Root.Children.Add(AppErrMessageWindow);
    appErrMessagePart = U3DUtils.NEW<AppErrMessagePart>();

    // The part is 304-18 = 286 wide and 330-9 = 321 tall. No Visibility is set here.
    appErrMessagePart.InitPartSize((int)AppErrMessageWindow.BodyWidth - 18, (int)AppErrMessageWindow.BodyHeight - 9);
    appErrMessagePart.InitPartData();
    AppErrMessageWindow.SetContent(AppErrMessageWindow.BodyPresenter, appErrMessagePart, 9.0, 0.0, true);

  }
  #endregion

  #region 宝石镶嵌
  /// <summary>
  /// Closes and destroys the window and part in the same way as the close callback and the toggle
  /// branch of ShowEnchaseBijouWindow.
  /// </summary>
  protected void CloseEnchaseBijouWindow()
  {
    if (null != EnchaseBijouWindow)
    {
      CloseChildWindow(EnchaseBijouWindow);
      EnchaseBijouWindow = null;
      enchasePart.Destroy();
      enchasePart = null;
    }
  }
  /// <summary>
  /// A second call while the window is open tears it down instead of re-showing it. Only a call
  /// with no window dispatches PlayGameContolEvent and builds a new one.
  /// </summary>
  protected void ShowEnchaseBijouWindow()
  {
    if (null != EnchaseBijouWindow)
    {
      CloseChildWindow(EnchaseBijouWindow);
      EnchaseBijouWindow = null;
      enchasePart.Destroy();
      enchasePart = null;
      return;
    }
    Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());
    EnchaseBijouWindow = U3DUtils.NEW<GChildWindow>();

    // Centres the window as if it were 1000x600, then shifts it right by 105+78 = 183 and down by
    // 50-16 = 34. The head is 39 tall but the body still starts at y=64.
    EnchaseBijouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 105 + 78;
    EnchaseBijouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 50 - 16;

    EnchaseBijouWindow.HeadLeft = 0;
    EnchaseBijouWindow.HeadTop = 0;
    EnchaseBijouWindow.HeadWidth = 358;
    EnchaseBijouWindow.HeadHeight = 39;
    EnchaseBijouWindow.BodyLeft = 0;
    EnchaseBijouWindow.BodyTop = 64;
    EnchaseBijouWindow.BodyWidth = 358;
    EnchaseBijouWindow.BodyHeight = 437;

    InitChildWindow(EnchaseBijouWindow, Global.GetLang("宝石镶嵌"));
    EnchaseBijouWindow.ChildWindowClose = delegate(object s, EventArgs e)
    {
      CloseChildWindow(s as GChildWindow);
      EnchaseBijouWindow = null;
      enchasePart.Destroy();
      enchasePart = null;
      return true;
    };

    Root.Children.Add(EnchaseBijouWindow);
    enchasePart = U3DUtils.NEW<EnchaseBijouPart>();
    enchasePart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/bsxq_bak.png"));
    // The part is 358-18 = 340 wide and 437-9 = 428 tall.
    enchasePart.InitPartSize((int)EnchaseBijouWindow.BodyWidth - 18, (int)EnchaseBijouWindow.BodyHeight - 9);
    enchasePart.InitPartData();
    EnchaseBijouWindow.SetContent(EnchaseBijouWindow.BodyPresenter, enchasePart, 9.0, 0.0, true);
  }
  #endregion

  #region 队伍
  /// <summary>
  /// Clears the window, the parent part and all three sub-part references, so the reuse path of
  /// ShowTeamWindow runs only for a cached, never-closed window.
  /// </summary>
  protected void CloseTeamWindow()
  {
    if (null != TeamWindow)
    {
      CloseChildWindow(TeamWindow);
      TeamWindow = null;
      teamPart = null;
      team_Part_MyTeam  = null;
      team_Part_NearTeam = null;
      team_Part_NearPlayer = null;
    }
  }
  /// <summary>
  /// A visible window is closed outright, which drops it, so the next call rebuilds it. A hidden
  /// window exists only after a caching build. It is re-titled, its own team is refetched, and the
  /// two nearby lists are only reset.
  /// </summary>
  protected void ShowTeamWindow(bool caching = false)
  {
      if (null != TeamWindow)
      {
          if (TeamWindow.Visibility)
          {
              CloseTeamWindow();
          }
          else
          {
              TeamWindow.Visibility = true;
              InitChildWindow(TeamWindow, Global.GetLang("队  伍"));
              team_Part_MyTeam.GetNewData();
              team_Part_NearTeam.ResetGetNewData();
              team_Part_NearPlayer.ResetGetNewData();
          }
          return;
      }

      TeamWindow = U3DUtils.NEW<GChildWindow>();
      TeamWindow.Modal = true;
      TeamWindow.IsWindow = true;
      InitChildWindow(TeamWindow, Global.GetLang("队  伍"));
      TeamWindow.ChildWindowClose = delegate(object s, EventArgs e)
      {
          CloseTeamWindow();
          return true;
      };

      this.Root.Children.Add(TeamWindow);

      teamPart = U3DUtils.NEW<TeamPart>();
      // InitData must run before the sub-parts are read from teamPart further down.
      teamPart.InitData();
      teamPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
      {
          // IDType 1 closes the window and opens the chat box with 4 and the event's Title. IDType
          // -10 copies the current team's member count into GameTeamGroupBox.MemberNum when a team
          // exists, then closes the window.
          if (e.IDType == 1)
          {
              CloseTeamWindow();
              ShowGameChatBoxWindow(4, e.Title);
          }
          if (e.IDType == -10)
          {
              if (Global.Data.CurrentTeamData != null)
              {
                  GameTeamGroupBox.MemberNum = Global.Data.CurrentTeamData.TeamRoles.Count;
              }
              CloseTeamWindow();
          }
      };

      // Keeps the sub-parts in fields so the reuse path and CloseTeamWindow can reach them
      // directly.
      team_Part_MyTeam = teamPart.teamPartMyTeam;
      team_Part_NearTeam = teamPart.teamPartNearTeam;
      team_Part_NearPlayer = teamPart.teamPartNearPlayer;

      team_Part_MyTeam.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
      {
          // The team command sent depends on team state: 1 is sent only while CurrentTeamData is
          // null, and 9 only while it is set. Both pass e.GetThingOpt.
          if (e.ID == 1)//申请入队
          {
              if (Global.Data.CurrentTeamData == null)
              {
                  GameInstance.Game.SpriteTeam(1, 0, e.GetThingOpt);
              }
          }
          else if (e.ID == 2)//退出队伍
          {
              if (Global.Data.CurrentTeamData != null)
              {
                  GameInstance.Game.SpriteTeam(9, 0, e.GetThingOpt);
              }
          }
          else if (e.ID == 10) //保存设置 自动接收组队邀请
          {
              // Settings are saved before they are applied.
              Global.SaveSystemSettings();
              ExecuteSystemSettings();
          }
      };

      TeamWindow.SetContent(TeamWindow.BodyPresenter, teamPart, 9.0, 0.0, true);

      // A cached build is hidden. The next call takes the reuse path and shows it without
      // rebuilding.
      if (caching) { TeamWindow.Visibility = false; }
  }
  /// <summary>
  /// Always rebuilds: an existing request window and its part are torn down first. The window uses
  /// InitChildWindow1 and a TransBak modal type.
  /// </summary>
  protected void ShowTeamRequestWindow()
  {
      if (null != teamRequestWindow)
      {
          CloseChildWindow(teamRequestWindow);
          if (team_Part_Request != null)
          {
              team_Part_Request.Destroy();
              team_Part_Request = null;
          }
          teamRequestWindow = null;
      }
      teamRequestWindow = U3DUtils.NEW<GChildWindow>();
      teamRequestWindow.ModalType = ChildWindowModalType.TransBak;
      
      InitChildWindow1(teamRequestWindow, Global.GetLang("组队请求"));

      teamRequestWindow.ChildWindowClose = delegate(object s, EventArgs e)
      {
          // Closing through the window refuses all pending requests before the part is destroyed.
          // The IDType 10 path below closes without refusing.
          if (team_Part_Request != null)
          {
              team_Part_Request.RefuseAllRequest();
          }
          CloseChildWindow(s as GChildWindow);
          if (teamRequestWindow != null)
          {
              teamRequestWindow = null;
          }
          if (team_Part_Request != null)
          {
              team_Part_Request.Destroy();
              team_Part_Request = null;
          }
          return true;
      };

      this.Root.Children.Add(teamRequestWindow);

      team_Part_Request = U3DUtils.NEW<Team_Part_Request>();
      team_Part_Request.InitPartSize((int)teamRequestWindow.BodyWidth - 18, (int)teamRequestWindow.BodyHeight - 9);
      team_Part_Request.InitPartData();
      team_Part_Request.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
      {
          TeamUIItem item = e.Tag as TeamUIItem;

          // A missing TeamUIItem leaves otherRoleID at 0 for the commands below.
          int otherRoleID = 0;
          if (item != null)
          {
              otherRoleID = item.OtherRoleID;
          }

          if (e.IDType == 1)
          {
              // For IDType 1, TeamCmd 4 sends command 7 and any other TeamCmd sends 6, both with
              // the item's OtherRoleID.
              if (item.TeamCmd == 4)//邀请
              {
                  GameInstance.Game.SpriteTeam(7, otherRoleID, 0);
              }
              else//申请
              {
                  GameInstance.Game.SpriteTeam(6, otherRoleID, 0);
              }

          }
          // IDType 2 sends command 5. IDType 10 closes the window and destroys the part without
          // sending anything.
          if (e.IDType == 2)//拒绝所有请求
          {
              GameInstance.Game.SpriteTeam(5, otherRoleID, 0);
          }
          else if (e.IDType == 10)
          {
              if (teamRequestWindow != null)
              {
                  CloseChildWindow(teamRequestWindow);
                  teamRequestWindow = null;
              }
              if (team_Part_Request != null)
              {
                  team_Part_Request.Destroy();
                  team_Part_Request = null;
              }
          }
      };

      teamRequestWindow.SetContent(teamRequestWindow.BodyPresenter, team_Part_Request, 9.0, 0.0, true);
  }
  #endregion

  #region 切换线路
  /// <summary>
  /// Only hides the window, so the window, its tab control and changeServerLinePart stay alive for
  /// reuse.
  /// </summary>
  protected void CloseChangeServerLineWin()
  {
    if (null != ChangeServerLineWindow)
    {
        ChangeServerLineWindow.Visibility = false;
    }
  }
  /// <summary>
  /// Toggles an existing window. On re-show it is re-centred for 271x323 (64 head plus 259 body),
  /// its data is reset and refetched, and it is raised through ZZ.
  /// </summary>
  protected void ShowChangeServerLineWindow(bool caching = false)
  {
      if (null != ChangeServerLineWindow)
      {
          if (ChangeServerLineWindow.Visibility)
          {
              CloseChangeServerLineWin();
          }
          else
          {
              ChangeServerLineWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 271);
              ChangeServerLineWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 323);
              ChangeServerLineWindow.Visibility = true;
              changeServerLinePart.ResetGetNewData();
              changeServerLinePart.GetNewData();
              #region 将窗口放到最前(需要调整子窗口状态，否则子窗口无法响应消息)
              ++GChildWindow.ZZ;
              if (GChildWindow.ZZ > Canvas.GetZIndex(ChangeServerLineWindow))
              {
                  Canvas.SetZIndex(ChangeServerLineWindow, GChildWindow.ZZ);
              }
              #endregion
          }
          return;
      }

      ChangeServerLineWindow = U3DUtils.NEW<GChildWindow>();

      ChangeServerLineWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 271);
      ChangeServerLineWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 323);

      ChangeServerLineWindow.HeadLeft = 0.0;
      ChangeServerLineWindow.HeadTop = 0.0;
      ChangeServerLineWindow.HeadWidth = 271.0;
      ChangeServerLineWindow.HeadHeight = 64.0;
      ChangeServerLineWindow.BodyLeft = 0.0;
      ChangeServerLineWindow.BodyTop = 64.0;
      ChangeServerLineWindow.BodyWidth = 271.0;
      ChangeServerLineWindow.BodyHeight = 259.0;

      InitChildWindow(ChangeServerLineWindow, Global.GetLang("切换线路"));

      ChangeServerLineWindow.ChildWindowClose = delegate(object s, EventArgs e)
      {
          CloseChangeServerLineWin();
          return true;
      };

      this.Root.Children.Add(ChangeServerLineWindow);

      // A single-tab control fills the body inset: 271-18 = 253 wide and 259-9 = 250 tall.
      GTabControl tc = U3DUtils.NEW<GTabControl>();
      tc.TabItemOrientation = Layout.Horizontal;
      tc.TabItemWidth = ChangeServerLineWindow.BodyWidth - 18;
      tc.TabItemHeight = 27;
      tc.TabWidth = ChangeServerLineWindow.BodyWidth - 18;
      tc.TabHeight = ChangeServerLineWindow.BodyHeight - 9;
      tc.BodyLeft = 0;
      tc.BodyTop = 0;
      tc.TabItemPos = new AldaRix.GameEngine.SilverLight.Thickness(20, 2, 0, 0);
      tc.AddItem(81, 25, 1, "Images/Plate/tab23_normal.png", "Images/Plate/tab23_normal.png", "Images/Plate/tab23_hover.png", "Images/Plate/tab23_hover.png", Global.GetLang("切换线路"));
      tc.ShowItem(Global.GetLang("切换线路"), false);

      changeServerLinePart = U3DUtils.NEW<ChangeServerLinePart>();
      changeServerLinePart.tc = tc;
      changeServerLinePart.InitPartSize((int)tc.TabWidth, (int)tc.TabHeight);
      // Any selection hides the window first. IDType 1 then also performs the line change.
      changeServerLinePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
      {
          CloseChangeServerLineWin();
          if (e.IDType == 1)
          {
              DoChangeLine();
          }
      };

      // The selected tab's Text is looked up in a one-entry table. Only "切换线路" (value 0) matches,
      // and it resets the background, sets the part as the body and fetches new data. A null Text
      // or unknown names do nothing.
      tc.SelectionChanged = delegate(object sender, object item)
      {
          GTabControl tabitem = sender as GTabControl;

          var id = (item as BaseEventArgs);

          string name = id.Text;

          if (name != null)
          {
              Dictionary<string, int> switchstring = new Dictionary<string, int>(1);
              switchstring.Add("切换线路", 0);
              int value;
              if (switchstring.TryGetValue(name, out value))
              {
                  switch (value)
                  {
                      case 0:
                          tc.Container.BackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/qx_bak.png"));
                          tabitem.SetBody(changeServerLinePart);
                          changeServerLinePart.GetNewData();
                          break;
                  }
              }
          }
      };

      // Data is initialised before the part is set as the body and tab 0 is selected.
      changeServerLinePart.InitPartData();
      tc.Container.BackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/qx_bak.png"));
      tc.SetBody(changeServerLinePart);
      tc.SelectItem(new object[] { 0 });

      // A caching build skips the fetch. The data is loaded later when the reuse path shows the
      // window.
      if (!caching)
      {
          changeServerLinePart.ResetGetNewData();
          changeServerLinePart.GetNewData();
      }

      ChangeServerLineWindow.SetContent(ChangeServerLineWindow.BodyPresenter, tc, 9.0, 0.0, true);

      if (caching) { ChangeServerLineWindow.Visibility = false; }
  }
  #endregion
  #region 市场
  /// <summary>
  /// Records the centre of the bottom menu's MarkBtn as the window's WinTouchPos. The child windows
  /// of both list parts are then cleared before the window is hidden.
  /// </summary>
  protected void CloseMarketWin()
  {
      if (null != MarkWindow)
      {
          MarkWindow.WinTouchPos = Super.GetObjectCenterPos(BottomMenu.FindName("MarkBtn"));
          markStallListPart.CleanUpChildWindows();
          markItemListPart.CleanUpChildWindows();
          MarkWindow.Visibility = false;
      }
  }
  #endregion
}
