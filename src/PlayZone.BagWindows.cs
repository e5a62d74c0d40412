/*
 * Builds and toggles the play zone's popup child windows: skill training, the portable and
 * egg-smash storages, the spirit storage, crystal recycling, one-click recycle and sell, and the
 * player role window. Each Show method creates a GChildWindow and its content part on the first
 * call, adds the window to Root and wires its close button and the part's DPSelectedItem callback.
 * Later calls hide the window if it is visible, or reposition it, raise it through the shared
 * static counter GChildWindow.ZZ and reload the part's data. Storage windows line up with
 * ParcelWindow while that window is visible. The egg-smash and spirit storages hide the qiFuPart
 * panel while open and show it again when they close.
 */
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Data;
using System;
using AldaRix.GameEngine.SilverLight;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    //包裹窗口
    protected GChildWindow ParcelWindow = null;
    //积分回收窗口
    protected GChildWindow JiFenHuiShouWindow = null;
    //背包仓库窗口
    protected GChildWindow PortableBagWindow = null;
    //出售窗口
    protected GChildWindow YijianChushouWindow = null;
    //一键回收窗口
    protected GChildWindow YijianHuishouWindow = null;
    //砸蛋仓库窗口
    protected GChildWindow ZaDanCangKuWindow = null;
    //精灵仓库窗口
    protected GChildWindow JingLingCangKuWindow = null;
    //技能修炼
    protected GChildWindow SkillStudyWindow = null;
    //其福阁窗口
    protected GChildWindow QiFuWindow = null;
    //精灵窗口
    protected GChildWindow JingLingZhaoHuanWindow = null;
    //玩家信息窗口
    protected GChildWindow GamePayerRoleWindow = null;
    //属性页
    protected RoleAttributePart roleAttributePart = null;
    //技能子页面
    protected SkillPart skillPart = null;
    //积分回收部分
    protected JiFenHuiShouPart jiFenHuiShouPart = null;
    //技能修炼部分
    protected SkillStudyPart skillStudyPart = null;
    //随身背包部分
    protected PortableBagPart portableBagPart = null;
    //砸蛋背包部分
    protected ZaDanCangKuPart zadancangkuPart = null;
    //精灵背包部分
    protected JingLingCangKuPart jingLingCangKuPart = null;
    //一键出售部分
    protected YijianChushouPart yijianChushouPart = null;
    //一键回收部分
    protected YijianHuishouPart yijianHuishouPart = null;
    //其福阁部分
    protected QiFuPart qiFuPart = null;
    //精灵召唤部分
    protected JingLingZhaoHuanPart jingLingZhaoHuanPart = null;

    //角色信息部分
    public GamePayerRolePart gamePayerRolePart = null;

    /// <summary>
    /// Toggles the skill training window. When the window exists, a visible window is hidden, and a
    /// hidden one is recentred horizontally for its 358-pixel width, placed 60 pixels from the top
    /// and asked for fresh data. When the window does not exist it is built, and with caching set
    /// it is built and filled but left hidden, so the next call only has to show it.
    /// </summary>
    protected void ShowSkillStudyWindow(bool caching = false)
    {
        if (null != SkillStudyWindow)
        {
            if (SkillStudyWindow.Visibility)
                CloseSkillStudyWindow();
            else
            {
                // The left edge is recomputed on every reopen, so a resize of the main window
                // between opens still centres it.
                SkillStudyWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 358);
                SkillStudyWindow.Top = 60.0;

                SkillStudyWindow.Visibility = true;

                //重载数据
                skillStudyPart.GetNewData();
                // GChildWindow.ZZ is shared by every child window and grows by one on each show. A
                // window that already holds a higher z-index keeps it, and any other window is
                // moved to the new top value.
                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(SkillStudyWindow))
                    Canvas.SetZIndex(SkillStudyWindow, GChildWindow.ZZ);
            }

            return;
        }

        // First-call path: the window and its part are created once here and then kept in the
        // fields for reuse.
        SkillStudyWindow = U3DUtils.NEW<GChildWindow>();

        SkillStudyWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 358);
        SkillStudyWindow.Top = 60.0;

        // The header is 358 by 64 and the body starts right under it at 64 and is 259 tall, so the
        // whole window is 358 by 323.
        SkillStudyWindow.HeadLeft = 0.0;
        SkillStudyWindow.HeadTop = 0.0;
        SkillStudyWindow.HeadWidth = 358.0;
        SkillStudyWindow.HeadHeight = 64.0;
        SkillStudyWindow.BodyLeft = 0.0;
        SkillStudyWindow.BodyTop = 64.0;
        SkillStudyWindow.BodyWidth = 358.0;
        SkillStudyWindow.BodyHeight = 259.0;

        InitChildWindow(SkillStudyWindow, Global.GetLang("技能修炼"));
        // The close button hides the window through CloseSkillStudyWindow and does not destroy it.
        // Returning true reports the close as handled.
        SkillStudyWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseSkillStudyWindow();
            return true;
        };
        Root.Children.Add(SkillStudyWindow);
        skillStudyPart = U3DUtils.NEW<SkillStudyPart>();
        skillStudyPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/jnxl_bak.png"), false, 0);
        // Any selection event from the part closes the window, whatever ID it carries.
        skillStudyPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            CloseSkillStudyWindow();
        };

        // The part is sized to the body minus margins: 358 − 18 = 340 wide and 259 − 9 = 250 tall.
        skillStudyPart.InitPartSize((int)SkillStudyWindow.BodyWidth - 18, (int)SkillStudyWindow.BodyHeight - 9);

        // InitPartData runs after the size is set and before the first GetNewData request.
        skillStudyPart.InitPartData();

        //请求数据
        skillStudyPart.GetNewData();
        SkillStudyWindow.SetContent(SkillStudyWindow.BodyPresenter, skillStudyPart, 9.0, 0.0, true);
        // The window is hidden only after its content is attached and data has been requested, so
        // a cached window already holds its part.
        if (caching)
        {
            SkillStudyWindow.Visibility = false;
        }
    }

    /// <summary>
    /// Returns true only when the portable bag window exists and is currently visible. A window
    /// that was never built gives false.
    /// </summary>
    protected bool IsShowPortableBagWindow()
    {
        bool showFlag = true;
        if (null != PortableBagWindow && PortableBagWindow.Visibility == showFlag)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Does nothing when the window was never built. Otherwise it clears the part's own child
    /// windows before the part reference is dropped, then hides the window and passes it to
    /// CloseChildWindow.
    /// </summary>
    protected void ClosePortableBagWindow()
    {
        if (null != PortableBagWindow)
        {
            portableBagPart.CleanUpChildWindows();
			portableBagPart = null;
            PortableBagWindow.Visibility = false;
            CloseChildWindow(PortableBagWindow);
        }
    }

    /// <summary>
    /// Toggles the portable storage window. forceShowNavi is copied onto the part before each data
    /// request. caching builds the window hidden and skips the first data request.
    /// </summary>
    public void ShowPortableBagWindow(bool caching = false ,bool forceShowNavi = false)
    {
        if (null != PortableBagWindow)
        {
            if (PortableBagWindow.Visibility)
                ClosePortableBagWindow();
            else
            {
                // While the parcel window is open, the storage window is placed relative to it.
                // This call passes 0, 0 where the other storage windows pass the main window's
                // size.
                if (null != ParcelWindow && ParcelWindow.Visibility)
                {
                    //保持窗口左对齐
                    Super.SetChildCoordinate(0, 0, ParcelWindow, PortableBagWindow);
                }
                PortableBagWindow.Visibility = true;

                // Raised through the shared z-order counter, as in the skill window.
                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(PortableBagWindow))
                    Canvas.SetZIndex(PortableBagWindow, GChildWindow.ZZ);

                portableBagPart.ForceShowNavi = forceShowNavi;
                // On reopen the data request comes before InitPartData. On first build
                // InitPartData runs first.
                portableBagPart.GetNewData();
                portableBagPart.InitPartData();
            }

            return ;
        }

        PortableBagWindow = U3DUtils.NEW<GChildWindow>();
        // Modal and IsWindow are set before InitChildWindow, which receives the localized title.
        PortableBagWindow.Modal = true;
        PortableBagWindow.IsWindow = true;
        if (null != ParcelWindow && ParcelWindow.Visibility)
        {
            //保持窗口左对齐
            //窗口大小确定在新建的时候,所以这里不需要DELAY
            Super.SetChildCoordinate(0, 0, ParcelWindow, PortableBagWindow);
        }

        InitChildWindow(PortableBagWindow, Global.GetLang("随身仓库"));
        PortableBagWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            ClosePortableBagWindow();

            return true;
        };
        Root.Children.Add(PortableBagWindow);
        portableBagPart = U3DUtils.NEW<PortableBagPart>();
        portableBagPart.InitPartData();
        PortableBagWindow.SetContent(PortableBagWindow.BodyPresenter, portableBagPart, 0, 0, true);
        // An ID of −1 from the part calls back into this method. While the window is visible that
        // takes the toggle branch and closes it.
        portableBagPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == -1)
            {
                ShowPortableBagWindow(false, false);
            }
            return true;
        };
        // A cached build leaves ForceShowNavi unset and requests no data. Those happen when the
        // window is next shown.
        if (caching)
        {
            PortableBagWindow.Visibility = false;
        }
        else
        {
            portableBagPart.ForceShowNavi = forceShowNavi;
            portableBagPart.GetNewData();
        }
    }

    /// <summary>
    /// Hides the egg-smash storage, drops its part and shows QiFuWindow again. The qiFuPart panel
    /// is restored even if the storage window was never built.
    /// </summary>
    protected void CloseZaDanCangKuWindow()
    {
        if(null != ZaDanCangKuWindow)
        {
            CloseChildWindow(ZaDanCangKuWindow);
			zadancangkuPart = null;
            ZaDanCangKuWindow.Visibility = false;
			QiFuWindow.Visibility = true;
        }
        if (qiFuPart != null)
        {
            qiFuPart.showPanel();
        }
    }

    /// <summary>
    /// Toggles the egg-smash storage window. It first closes the role window whenever
    /// gamePayerRolePart is non-null, so the two never stay open together.
    /// </summary>
    protected void ShowZaDanCangKuWindow(bool caching = false, bool forceShowNavi = false)
    {
        //先关掉角色窗口再启动砸蛋仓库
        if (gamePayerRolePart != null)
        {
            CloseGamePayerRoleWindow();
        }
        if (null != ZaDanCangKuWindow)
        {
            if (ZaDanCangKuWindow.Visibility)
                CloseZaDanCangKuWindow();
            else
            {
                // Here the alignment call gets the main window's actual width and height, unlike
                // the portable bag, which passes zeros.
                if (null != ParcelWindow && ParcelWindow.Visibility)
                {
                    //保持窗口左对齐
                    //窗口大小确定在新建的时候,所以这里不需要DELAY
                    Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, ParcelWindow, ZaDanCangKuWindow);
                }
                ZaDanCangKuWindow.Visibility = true;

                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(ZaDanCangKuWindow))
                    Canvas.SetZIndex(ZaDanCangKuWindow, GChildWindow.ZZ);

                zadancangkuPart.ForceShowNavi = forceShowNavi;
                // GetNewData is an enumerator and runs as a coroutine on this component, so the
                // data may finish loading after this method returns.
                StartCoroutine(zadancangkuPart.GetNewData());
            }

            return;
        }

        ZaDanCangKuWindow = U3DUtils.NEW<GChildWindow>();
        ZaDanCangKuWindow.Modal = true;
        ZaDanCangKuWindow.IsWindow = true;
		InitChildWindow(ZaDanCangKuWindow, Global.GetLang("砸蛋仓库"));
        // The role level is captured once, when the window is first built. Both closures compare
        // against it. For example, built at level 30 and closed at level 31, the qiFuPart item
        // icons are refreshed. On later reopens the comparison still uses the level from the first
        // build.
        int oldLevel = Global.Data.roleData.Level;
        // The close button refreshes the icons on a level change and then runs the common close
        // path.
        ZaDanCangKuWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            int newLevel = Global.Data.roleData.Level;
            if (newLevel != oldLevel)
            {
                if (qiFuPart != null)
                {
                    qiFuPart.RefreshGoodIcons();
                }
            }
            CloseZaDanCangKuWindow();
            return true;
        };
        Root.Children.Add(ZaDanCangKuWindow);
        zadancangkuPart = U3DUtils.NEW<ZaDanCangKuPart>();
        // The qiFuPart panel is hidden here only when the window is first built. The reopen branch
        // above does not hide it.
        if (qiFuPart != null)
        {
            qiFuPart.hidePanel();
        }
        // Only ID −1 from the part is handled. It repeats the level check of the close button
        // before closing, and other IDs are ignored.
        zadancangkuPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == -1)
            {
                int newLevel = Global.Data.roleData.Level;
                if (newLevel != oldLevel)
                {
                    if (qiFuPart != null)
                    {
                        qiFuPart.RefreshGoodIcons();
                    }
                }
                CloseZaDanCangKuWindow();
            }
        };
        // Part data is initialized before the part is attached as content and before any data
        // coroutine starts.
        zadancangkuPart.InitPartData();
        ZaDanCangKuWindow.SetContent(ZaDanCangKuWindow.BodyPresenter, zadancangkuPart, 0, 0, true);
        if (caching)
        {
            ZaDanCangKuWindow.Visibility = false;
        }
        else
        {
            zadancangkuPart.ForceShowNavi = forceShowNavi;
            StartCoroutine(zadancangkuPart.GetNewData());
        }
    }

    /// <summary>
    /// Hides the spirit storage and drops its part. The summon window is shown again only if it
    /// exists, and the qiFuPart panel is restored in any case.
    /// </summary>
    protected void CloseJingLingCangKuWindow()
    {
        if (null != JingLingCangKuWindow)
        {
            CloseChildWindow(JingLingCangKuWindow);
			jingLingCangKuPart = null;
            JingLingCangKuWindow.Visibility = false;
            if (JingLingZhaoHuanWindow != null)
            {
                JingLingZhaoHuanWindow.Visibility = true;
            }
        }
        if (qiFuPart != null)
        {
            qiFuPart.showPanel();
        }
    }

    /// <summary>
    /// Toggles the spirit storage window. It follows the same flow as the egg-smash storage, but it
    /// does not close the role window first, and it refreshes the spirit summon part's icons
    /// instead of qiFuPart's.
    /// </summary>
    protected void ShowJingLingCangKuWindow(bool caching = false, bool forceShowNavi = false)
    {
        if (null != JingLingCangKuWindow)
        {
            if (JingLingCangKuWindow.Visibility)
                CloseJingLingCangKuWindow();
            else
            {
                if (null != ParcelWindow && ParcelWindow.Visibility)
                {
                    //保持窗口左对齐
                    //窗口大小确定在新建的时候,所以这里不需要DELAY
                    Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, ParcelWindow, JingLingCangKuWindow);
                }
                // As with the egg-smash storage, the window is shown first, then raised, and then
                // the data coroutine starts.
                JingLingCangKuWindow.Visibility = true;

                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(JingLingCangKuWindow))
                    Canvas.SetZIndex(JingLingCangKuWindow, GChildWindow.ZZ);

                jingLingCangKuPart.ForceShowNavi = forceShowNavi;
                StartCoroutine(jingLingCangKuPart.GetNewData());
            }

            return;
        }

        JingLingCangKuWindow = U3DUtils.NEW<GChildWindow>();
        JingLingCangKuWindow.Modal = true;
        JingLingCangKuWindow.IsWindow = true;
		InitChildWindow(JingLingCangKuWindow, Global.GetLang("精灵仓库"));
        // The level is captured at first build, and both closures compare against it. A change
        // refreshes jingLingZhaoHuanPart's icons when that part exists.
        int oldLevel = Global.Data.roleData.Level;
        JingLingCangKuWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            int newLevel = Global.Data.roleData.Level;
            if (newLevel != oldLevel)
            {
                if (jingLingZhaoHuanPart != null)
                {
                    jingLingZhaoHuanPart.RefreshGoodIcons();
                }
            }
            CloseJingLingCangKuWindow();
            return true;
        };
        Root.Children.Add(JingLingCangKuWindow);
        jingLingCangKuPart = U3DUtils.NEW<JingLingCangKuPart>();
        // The qiFuPart panel is hidden on first build, and CloseJingLingCangKuWindow shows it
        // again.
        if (qiFuPart != null)
        {
            qiFuPart.hidePanel();
        }
        // ID −1 is the part's own close request. It runs the same level check as the close button.
        jingLingCangKuPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == -1)
            {
                int newLevel = Global.Data.roleData.Level;
                if (newLevel != oldLevel)
                {
                    if (jingLingZhaoHuanPart != null)
                    {
                        jingLingZhaoHuanPart.RefreshGoodIcons();
                    }
                }
                CloseJingLingCangKuWindow();
            }
        };
        jingLingCangKuPart.InitPartData();
        JingLingCangKuWindow.SetContent(JingLingCangKuWindow.BodyPresenter, jingLingCangKuPart, 0, 0, true);
        if (caching)
        {
            JingLingCangKuWindow.Visibility = false;
        }
        else
        {
            jingLingCangKuPart.ForceShowNavi = forceShowNavi;
            StartCoroutine(jingLingCangKuPart.GetNewData());
        }
    }

    /// <summary>
    /// Toggles the crystal recycling window. It has no caching option and no parcel alignment, and
    /// no position is set here. Reopening calls InitPartData again on the kept part instead of a
    /// GetNewData request.
    /// </summary>
    protected void ShowJiFenHuiShouWindow()
    {
        if (null != JiFenHuiShouWindow)
        {
            if (JiFenHuiShouWindow.Visibility)
                CloseJiFenHuiShouWindow();
            else
            {
                JiFenHuiShouWindow.Visibility = true;

                jiFenHuiShouPart.InitPartData();

                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(JiFenHuiShouWindow))
                    Canvas.SetZIndex(JiFenHuiShouWindow, GChildWindow.ZZ);
            }

            return;
        }

        JiFenHuiShouWindow = U3DUtils.NEW<GChildWindow>();
        // Marked Modal, but unlike the storage windows IsWindow is not set.
        JiFenHuiShouWindow.Modal = true;
        InitChildWindow(JiFenHuiShouWindow, Global.GetLang("结晶回收"));
        JiFenHuiShouWindow.ChildWindowClose = delegate (object s, EventArgs e)
        {
            CloseJiFenHuiShouWindow();
            return true;
        };
        Root.Children.Add(JiFenHuiShouWindow);
        jiFenHuiShouPart = U3DUtils.NEW<JiFenHuiShouPart>();
        jiFenHuiShouPart.InitPartData();
        // An ID of −1 from the part closes the window. Other IDs are ignored.
        jiFenHuiShouPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == -1)
            {
                CloseJiFenHuiShouWindow();
            }
        };
        JiFenHuiShouWindow.SetContent(JiFenHuiShouWindow.BodyPresenter, jiFenHuiShouPart, 0, 0, true);
    }

    /// <summary>
    /// Cleans up the part's child windows, hides the window and passes it to CloseChildWindow. The
    /// part stays referenced, and the reopen branch of ShowJiFenHuiShouWindow uses it.
    /// </summary>
    protected void CloseJiFenHuiShouWindow()
    {
        if (null != JiFenHuiShouWindow)
        {
            jiFenHuiShouPart.CleanUpChildWindows();
            JiFenHuiShouWindow.Visibility = false;
            CloseChildWindow(JiFenHuiShouWindow);
        }
    }

    /// <summary>
    /// Passes the window to CloseChildWindow before hiding it. The part stays referenced for the
    /// reopen branch.
    /// </summary>
    protected void CloseYijianHuishouWindow()
    {
        if (null != YijianHuishouWindow)
        {
            CloseChildWindow(YijianHuishouWindow);
            YijianHuishouWindow.Visibility = false;
        }
    }

    /// <summary>
    /// Toggles the one-click recycle window. The window is 365 wide and 392 tall (a 39-pixel header
    /// plus a 353-pixel body). When the parcel window is hidden, these sizes are what GetChildLeft
    /// and GetChildTop centre.
    /// </summary>
    protected void ShowYijianHuishouWindow()
    {
        if (null != YijianHuishouWindow)
        {
            if (YijianHuishouWindow.Visibility)
                CloseYijianHuishouWindow();
            else
            {
                // The position is recomputed on every reopen, either beside the parcel window or
                // centred on the screen.
                if (null != ParcelWindow && ParcelWindow.Visibility)
                {
                    //保持窗口左对齐
                    Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, ParcelWindow, YijianHuishouWindow);
                }
                else
                {
                    YijianHuishouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 365);
                    YijianHuishouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 392);
                }
                YijianHuishouWindow.Visibility = true;

                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(YijianHuishouWindow))
                    Canvas.SetZIndex(YijianHuishouWindow, GChildWindow.ZZ);

                yijianHuishouPart.InitPartData();
            }

            return;
        }

        YijianHuishouWindow = U3DUtils.NEW<GChildWindow>();
        //一键回收窗口
        YijianHuishouWindow.HeadLeft = 0.0;
        YijianHuishouWindow.HeadTop = 0.0;
        YijianHuishouWindow.HeadWidth = 365.0;
        YijianHuishouWindow.HeadHeight = 39.0;
        YijianHuishouWindow.BodyLeft = 0.0;
        YijianHuishouWindow.BodyTop = 39.0;
        YijianHuishouWindow.BodyWidth = 365.0;
        YijianHuishouWindow.BodyHeight = 353.0;
        // The title image is assigned before InitChildWindow, which receives the localized title
        // text.
        YijianHuishouWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/YijianHuishou.png";

        if (null != ParcelWindow && ParcelWindow.Visibility)
        {
            //保持窗口左对齐
            Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, ParcelWindow, YijianHuishouWindow);
        }
        else
        {
            YijianHuishouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 365);
            YijianHuishouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 392);
        }


        InitChildWindow(YijianHuishouWindow, Global.GetLang("一键回收"));
        YijianHuishouWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseYijianHuishouWindow();
            return true;
        };
        Root.Children.Add(YijianHuishouWindow);
        yijianHuishouPart = U3DUtils.NEW<YijianHuishouPart>();
        yijianHuishouPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL(
                "Images/Plate/YijianHuishou_bak.png"), false, 0);

        // The part gets 365 − 18 = 347 by 353 − 9 = 344 pixels, and the background image is set
        // before sizing.
        yijianHuishouPart.InitPartSize((int)YijianHuishouWindow.BodyWidth - 18, (int)YijianHuishouWindow.BodyHeight - 9);
        yijianHuishouPart.InitPartData();

        yijianHuishouPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            // This part closes on ID 0, marked as cancel, not the −1 used by the storage parts.
            if (e.ID == 0/*CANCEL*/)
            {
                CloseYijianHuishouWindow();
            }
        };
        YijianHuishouWindow.SetContent(YijianHuishouWindow.BodyPresenter, yijianHuishouPart, 9.0, 0.0, true);
    }

    /// <summary>
    /// Cleans up the sell part's child windows, hides the window and passes it to CloseChildWindow.
    /// The part stays referenced and is reinitialized when the window is reopened.
    /// </summary>
    protected void CloseYijianChushouWindow()
    {
        if (null != YijianChushouWindow)
        {
            yijianChushouPart.CleanUpChildWindows();
            YijianChushouWindow.Visibility = false;
            CloseChildWindow(YijianChushouWindow);
        }
    }
    //玩家信息       
    public void ShowGamePayerRoleWindow(GamePayerRolePart_PartID type)
    {
        // Closes the main menu panel first when its mediator is registered. When the lookup or
        // cast yields null, this step is skipped.
        var mediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
        if (mediator != null)
        {
            mediator.closeGameMainPanel();
        }
        // An existing visible window is not toggled closed. Its part is only reinitialized for the
        // requested page, which switches the tab in place. A hidden window is shown, reinitialized
        // and given its title again.
        if (null != GamePayerRoleWindow)
        {
            if (GamePayerRoleWindow.Visibility)
            {
                gamePayerRolePart.InitPartData(type);
            }
            else
            {
                GamePayerRoleWindow.Visibility = true;
                gamePayerRolePart.InitPartData(type);

                InitChildWindow(GamePayerRoleWindow, Global.GetLang("人物"));
            }

            return;
        }

        // CloseGamePayerRoleWindow sets this field to null, so after a close every call rebuilds
        // the window and its part from here.
        GamePayerRoleWindow = U3DUtils.NEW<GChildWindow>();
        GamePayerRoleWindow.Modal = true;
        // IsShowModal is set in addition to the Modal and IsWindow flags that the storage windows
        // use.
        GamePayerRoleWindow.IsShowModal = true;
        GamePayerRoleWindow.IsWindow = true;
        InitChildWindow(GamePayerRoleWindow, Global.GetLang("人物"));
        GamePayerRoleWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseGamePayerRoleWindow();
            return true;
        };
        Root.Children.Add(GamePayerRoleWindow);
        gamePayerRolePart = U3DUtils.NEW<GamePayerRolePart>();
        gamePayerRolePart.InitPartData(type);
        // ID −1 closes the window and then jumps to the synthesize window, the exchange window or
        // the spirit system for IDType 1, 2 or 3. ID −2 closes the window and dispatches on IDType
        // as a FUNCTION_TYPE. Any other ID does nothing.
        gamePayerRolePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == -1)
            {
                CloseGamePayerRoleWindow();
                //界面跳转
                if (e.IDType == 1)
                    ShowSyntesizeWindow(false, 201);
                else if (e.IDType == 2)
					ShowMuDuiHuanWindow(0);
                else if (e.IDType == 3)
                    OpenJingLingSystem();
            }
            else if (e.ID == -2)
            {
                CloseGamePayerRoleWindow();
                switch (e.IDType)
                {
                    // The ZADAN function only closes the role window and opens nothing.
                    case (int)FUNCTION_TYPE.ZADAN:
                        break;
                    case (int)FUNCTION_TYPE.StrengthenStarUp:
                        ShowQiFuWindow(false, -1);
                        break;
                    case (int)FUNCTION_TYPE.SHOP:
                        // The NPC is looked up by a name read from the language table, and its
                        // sale window opens in player-sale mode.
                        ShowNPCSaleWindow(ConfigNPCs.FindNPCIDByName(Global.GetLanguagesByName("PlayZone_GameCtrl_LEIA")), (int)WindowSaleType.PayerSalle);
                        break;
                    case (int)FUNCTION_TYPE.M_HORSE:
                        ShowMallWindow(false, 0, 3);
                        break;
                    case (int)FUNCTION_TYPE.MUDUIHUAN:
                        ShowMuDuiHuanWindow(0);
                        break;
                    case (int)FUNCTION_TYPE.ACHIEVEMENT:
                        OpenChengJiuSystem();
                        break;
                    case (int)FUNCTION_TYPE.Arena:
                        ShowArenaWindow();
                        // The flag is set after ShowArenaWindow has been called.
                        ArenaPart.needToOpenJunxian = true;
                        break;
                    case (int)FUNCTION_TYPE.Spirit:
                        // The role window has just been closed and nulled, so this rebuilds it on
                        // the XingHun page.
                        ShowGamePayerRoleWindow(GamePayerRolePart_PartID.GamePayerRolePart_XingHun);
                        break;
                }
            }
            return true;
        };
        GamePayerRoleWindow.SetContent(GamePayerRoleWindow.BodyPresenter, gamePayerRolePart, 0, 0, true);
    }

    //关闭玩家信息窗口    
    public void CloseGamePayerRoleWindow()
    {
        // Unlike the other close methods, this one tears the window down fully. It nulls the
        // sub-part references, Super._ParcelPart, the part and the window, so the next
        // ShowGamePayerRoleWindow builds everything again. CleanUpChildWindows has to run while
        // gamePayerRolePart is still set.
        if (null != GamePayerRoleWindow)
        {
            gamePayerRolePart.CleanUpChildWindows();
            GamePayerRoleWindow.Visibility = false;
            CloseChildWindow(GamePayerRoleWindow);

            //回收
            gamePayerRolePart.roleAttributePart = null;
            gamePayerRolePart.zhuangbeiPart = null;
            gamePayerRolePart.chushou = null;
            gamePayerRolePart.skillPart = null;
            //背包销毁

            Super._ParcelPart = null;
            //角色销毁
            gamePayerRolePart = null;
            GamePayerRoleWindow = null;

            // The main camera is switched back on as the final step of the teardown.
            Global.MainCamera.enabled = true;
        }
    }

    /// <summary>
    /// Toggles the one-click sell window. Its layout matches the recycle window: 365 by 392,
    /// aligned to the parcel window or centred. No body background image is assigned here.
    /// </summary>
    protected void ShowYijianChushouWindow()
    {
        if (null != YijianChushouWindow)
        {
            if (YijianChushouWindow.Visibility)
                CloseYijianChushouWindow();
            else
            {
                if (null != ParcelWindow && ParcelWindow.Visibility)
                {
                    //保持窗口左对齐
                    Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, ParcelWindow, YijianChushouWindow);
                }
                else
                {
                    YijianChushouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 365);
                    YijianChushouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 392);
                }
                YijianChushouWindow.Visibility = true;

                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(YijianChushouWindow))
                    Canvas.SetZIndex(YijianChushouWindow, GChildWindow.ZZ);

                // Reopening calls InitPartData again instead of a data request.
                yijianChushouPart.InitPartData();
            }

            return;
        }

        YijianChushouWindow = U3DUtils.NEW<GChildWindow>();
        //一键出售窗口
        YijianChushouWindow.HeadLeft = 0.0;
        YijianChushouWindow.HeadTop = 0.0;
        YijianChushouWindow.HeadWidth = 365.0;
        YijianChushouWindow.HeadHeight = 39.0;
        YijianChushouWindow.BodyLeft = 0.0;
        YijianChushouWindow.BodyTop = 39.0;
        YijianChushouWindow.BodyWidth = 365.0;
        YijianChushouWindow.BodyHeight = 353.0;
        YijianChushouWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/YijianChushou.png";

        if (null != ParcelWindow && ParcelWindow.Visibility)
        {
            //保持窗口左对齐
            Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, ParcelWindow, YijianChushouWindow);
        }
        else
        {
            YijianChushouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 365);
            YijianChushouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 392);
        }


        InitChildWindow(YijianChushouWindow, Global.GetLang("一键出售"));
        YijianChushouWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseYijianChushouWindow();
            return true;
        };
        Root.Children.Add(YijianChushouWindow);
        yijianChushouPart = U3DUtils.NEW<YijianChushouPart>();
        // The part gets 347 by 344, the body minus the same 18 and 9 margins as the recycle part.
        yijianChushouPart.InitPartSize((int)YijianChushouWindow.BodyWidth - 18, (int)YijianChushouWindow.BodyHeight - 9);
        yijianChushouPart.InitPartData();

        // ID 0, marked as cancel, closes the window. Other IDs are ignored.
        yijianChushouPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == 0/*CANCEL*/)
            {
                CloseYijianChushouWindow();
            }
        };
        YijianChushouWindow.SetContent(YijianChushouWindow.BodyPresenter, yijianChushouPart, 9.0, 0.0, true);
    }

        #region SkillStudyPart


        /// <summary>
        /// Only hides the window after cleaning up the part's child windows. There is no
        /// CloseChildWindow call and both references are kept, so ShowSkillStudyWindow later takes
        /// its reopen branch and requests fresh data.
        /// </summary>
        protected void CloseSkillStudyWindow()
        {
            if (null != SkillStudyWindow)
            {
                skillStudyPart.CleanUpChildWindows();
                SkillStudyWindow.Visibility = false;
            }
        }
        #endregion
}
