/*
 * Manages the activity icons in the top-right of the play zone, plus the popup windows for the
 * recharge rebate and the mini-client gift. Each Process...Icon method is meant to be called
 * repeatedly. It first returns early unless RightUpIconMgr is showing all icons and the icon's own
 * gates pass. It then throttles itself to one check per 10000 units of Global.GetCorrectLocalTime,
 * and finally hides the icon, shows it again, or creates it on first need. Creation sizes the
 * icon, sets its images and tip, places it on Root, wires its mouse handlers and, for most icons,
 * registers it with RightUpIconMgr at a fixed slot. Each Show...Window method toggles its window,
 * and each Close...Window method tears down the window together with the content part kept in the
 * paired field.
 */
using System;
using System.Xml.XPath;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Data;
using AldaRix;
using AldaRix.GameEngine.Network;
using ProtoBuf;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    //微端图标
    protected GIcon WeiDuanHaoLiIcon = null;
    /// <summary>
    /// Time of the last check that got past the throttle. Starting at 0 lets the first check
    /// through as long as the clock already reads 10000 or more. Each Last...Ticks field below
    /// plays the same role for its own icon.
    /// </summary>
    protected double LastWeiDuanHaoLiIconTicks = 0;
    //宝库图标
    protected GIcon BaoKuIcon = null;
    protected double LastBaoKuIconTicks = 0;
    //大奖图标
    protected GIcon BigAwardGiftIcon = null;
    protected double LastJugeShowBigAwardGiftIconTicks = 0;
    //送礼图标
    protected GIcon SongLiGiftIcon = null;
    protected double LastJugeShowSongLiGiftIconTicks = 0;
    //充值返利图标
    protected GIcon ChongzhiFanliIcon = null;
    protected double LastChongzhiFanliIconTicks = 0;
    //新区大礼图标
    protected GIcon XinQuDaLiIcon = null;
    protected double LastXinQuDaLiIconTicks = 0;
    //登陆大礼图标
    protected GIcon DengluDaliIcon = null;
    protected double LastDengluDaliIconTicks = 0;

    //充值返利窗体
    protected GBitmapWindow ChongzhiFanliWindow = null;
    /// <summary>
    /// Content part hosted in ChongzhiFanliWindow. It is set together with the window in
    /// ShowChongzhiFanliWindow and cleared together with it in CloseChongzhiFanliWindow.
    /// </summary>
    protected ChongzhiFanliPart chongzhiFanliPart = null;
    //微端窗体
    protected GBitmapWindow WeiDuanHaoLiWindow = null;
    protected WeiDuanHaoLiPart weiDuanHaoLiPart = null;

    #region 充值返利
    /// <summary>
    /// Decides the rebate icon's state. The icon is hidden once the rebate is claimed or when the
    /// current time falls outside the range built from Global.GetHuodongTimeStr. Otherwise it is
    /// shown, and created on first need.
    /// </summary>
    protected void ProcessChongzhiFanliIcon()
    {
        // Returning here, before the throttle, leaves the timestamp unchanged, so a check can run
        // on the first call after IsShowAll turns true.
        if (!RightUpIconMgr.Instance().IsShowAll) return;

        double ticks = Global.GetCorrectLocalTime();
        // Example: last check at 50000, now 55000 gives 5000, which is under 10000, so the call
        // returns; at 60000 or later it passes.
        if (ticks - LastChongzhiFanliIconTicks < 10000)
        {
            return;
        }
        LastChongzhiFanliIconTicks = ticks;

        // This sits after the timestamp update, so once the rebate is claimed this method hides
        // the icon and does nothing more.
        if (Global.IsLingquChongzhiFanli)
        {
            if (null != ChongzhiFanliIcon)
            {
                ChongzhiFanliIcon.Visibility = false;
            }
            return;
        }

        string beginTime    = Global.GetHuodongTimeStr(0, 0, 0, 0);
        string endTime      = Global.GetHuodongTimeStr(5, 23, 59, 59);

        if (Global.InLimitTimeRange(beginTime, endTime))
        {
            //在区间
            if (null != ChongzhiFanliIcon)
            {
                // Visibility is only written when it actually changes, so repeated passes leave an
                // already visible icon untouched.
                if (!ChongzhiFanliIcon.Visibility)
                {
                    ChongzhiFanliIcon.Visibility = true;
                }
            }
            else
            {
                // Created only once. Later passes reuse this instance, so the setup below runs a
                // single time per icon.
                ChongzhiFanliIcon = U3DUtils.NEW<GIcon>();

                ChongzhiFanliIcon.Width = 60;
                ChongzhiFanliIcon.Height = 60;

                ChongzhiFanliIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/activity/fanli1.png"));
                ChongzhiFanliIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/activity/fanli2.png"));

                ChongzhiFanliIcon.TipType = TipIconType.DOWN;
                ChongzhiFanliIcon.Tip = Global.GetLang("充值疯狂返利");

                // The left position is derived from the main window width at creation, e.g. a
                // width of 1280 gives 705. This method does not set it again afterward.
                Canvas.SetLeft((UnityEngine.MonoBehaviour)ChongzhiFanliIcon, Global.GlobalMainWindow.ActualWidth - 575);
                Canvas.SetTop((UnityEngine.MonoBehaviour)ChongzhiFanliIcon, 10);

                Root.Children.Add(ChongzhiFanliIcon);

                // A press turns off the icon's hint and stops the event so it does not reach
                // elements under the icon.
                ChongzhiFanliIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    ChongzhiFanliIcon.EnableHint = false;
                    e.stopPropagation();
                });

                ChongzhiFanliIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    // ShowChongzhiFanliWindow toggles, so without this check a click while the
                    // window is open would close it. With the check, a click on an open window
                    // does nothing.
                    if (!IsChongzhiFanliWindow())
                    {
                        ShowChongzhiFanliWindow();
                    }
                    e.stopPropagation();
                });

                // Registers the icon with the top-right icon manager at slot 6. Other icons here
                // use slots 0, 2, 3 and 4.
                RightUpIconMgr.Instance().AddAtPosition(ChongzhiFanliIcon, 6);
            }
        }
        else
        {
            //不在区间
            if (null != ChongzhiFanliIcon)
            {
                ChongzhiFanliIcon.Visibility = false;
            }
        }
    }
    /// <summary>
    /// Does nothing when no window is open, so calling it twice is harmless. Both fields end up
    /// null, which is the state ShowChongzhiFanliWindow checks to decide whether to open or close.
    /// </summary>
    protected void CloseChongzhiFanliWindow()
    {
        if (null != ChongzhiFanliWindow)
        {
            CloseBitmapWindow(ChongzhiFanliWindow);
            ChongzhiFanliWindow = null;
            if (null != chongzhiFanliPart)
            {
                chongzhiFanliPart.Destroy();
                chongzhiFanliPart = null;
            }
        }
    }
    /// <summary>
    /// Acts as a toggle: if the window is already open, this call closes it and returns instead of
    /// building a second one.
    /// </summary>
    protected void ShowChongzhiFanliWindow()
    {
        if (null != ChongzhiFanliWindow)
        {
            CloseChongzhiFanliWindow();
            return;
        }

        ChongzhiFanliWindow = U3DUtils.NEW<GBitmapWindow>();

        // Centers the 456x372 background and then lifts it by 80. Example: a 1280x768 main window
        // gives Left (1280-456)/2=412 and Top (768-372)/2-80=118.
        ChongzhiFanliWindow.Left = (int)((Global.GlobalMainWindow.ActualWidth - 456) / 2);
        ChongzhiFanliWindow.Top = (int)((Global.GlobalMainWindow.ActualHeight - 372) / 2) - 80;

        // The body is the 328x236 area inside the background where the part is placed. The part is
        // sized to exactly these dimensions further down.
        ChongzhiFanliWindow.BodyLeft = 64;
        ChongzhiFanliWindow.BodyTop = 112;
        ChongzhiFanliWindow.BodyWidth = 328;
        ChongzhiFanliWindow.BodyHeight = 236;

        ChongzhiFanliWindow.WinBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/ChongzhiFanli_bak.png"), false, 0);

        ChongzhiFanliWindow.CloseButtonWidth = 13;
        ChongzhiFanliWindow.CloseButtonHeight = 13;
        ChongzhiFanliWindow.CloseButtonLeft = 410;
        ChongzhiFanliWindow.CloseButtonTop = 100;
        ChongzhiFanliWindow.CloseButtonFill = Global.GetGameResImage("Images/Plate/x1.png");
        ChongzhiFanliWindow.CloseButtonTransformFill = Global.GetGameResImage("Images/Plate/x0.png");

        // Routing the close button through CloseChongzhiFanliWindow makes sure the part is
        // destroyed and both fields are cleared, not just the window hidden.
        ChongzhiFanliWindow.ChildWindowClose = new ChildWindowCloseEventHandler((object s,EventArgs e) =>
        {
            CloseChongzhiFanliWindow();
            return true;
        });

        InitBitmapWindow(ChongzhiFanliWindow);

        Root.Children.Add(ChongzhiFanliWindow);

        // The part is sized from the window body before InitPartData is called on it, and it is
        // attached to the body only after both steps.
        chongzhiFanliPart = U3DUtils.NEW<ChongzhiFanliPart>();
        chongzhiFanliPart.InitPartSize((int)(ChongzhiFanliWindow.BodyWidth), (int)(ChongzhiFanliWindow.BodyHeight));
        chongzhiFanliPart.InitPartData();
        chongzhiFanliPart.DPSelectedItem = new DPSelectedItemEventHandler((object s, DPSelectedItemEventArgs e) =>
        {
            // An IDType of 0 is accepted but triggers nothing. An IDType of 1 opens the
            // feedback-activity window on top of this one.
            if (e.IDType == 0)//银两
            {
            }
            else if (e.IDType == 1)//回馈活动
            {
                ShowHuiKuiHuodongWindow();
            }
        });

        ChongzhiFanliWindow.SetContent(ChongzhiFanliWindow.Body, chongzhiFanliPart);
    }
    #endregion

    #region 微端有礼
    /// <summary>
    /// Same teardown as the rebate window: nothing happens when the window is closed, otherwise the
    /// window and its part are released and their fields cleared.
    /// </summary>
    protected void CloseWeiDuanHaoLiWindow()
    {
        if (null != WeiDuanHaoLiWindow)
        {
            CloseBitmapWindow(WeiDuanHaoLiWindow);
            WeiDuanHaoLiWindow = null;
            if (null != weiDuanHaoLiPart)
            {
                weiDuanHaoLiPart.Destroy();
                weiDuanHaoLiPart = null;
            }
        }
    }
    /// <summary>
    /// Toggle, like ShowChongzhiFanliWindow: a second call while the window is open closes it.
    /// </summary>
    protected void ShowWeiDuanHaoLiWindow()
    {
        if (null != WeiDuanHaoLiWindow)
        {
            CloseWeiDuanHaoLiWindow();
            return;
        }

        WeiDuanHaoLiWindow = U3DUtils.NEW<GBitmapWindow>();

        // Centers only horizontally on a 668-wide background, e.g. (1280-668)/2=306. Top stays
        // fixed at 80 whatever the window height.
        WeiDuanHaoLiWindow.Left = (int)((Global.GlobalMainWindow.ActualWidth - 668) / 2);
        WeiDuanHaoLiWindow.Top = 80;

        WeiDuanHaoLiWindow.BodyLeft = 64;
        WeiDuanHaoLiWindow.BodyTop = 120;
        WeiDuanHaoLiWindow.BodyWidth = 280;
        WeiDuanHaoLiWindow.BodyHeight = 152;

        WeiDuanHaoLiWindow.WinBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/weiDuanHaoLi_bak.png"), false, 0);

        WeiDuanHaoLiWindow.CloseButtonWidth = 26;
        WeiDuanHaoLiWindow.CloseButtonHeight = 26;
        WeiDuanHaoLiWindow.CloseButtonLeft = 351;
        WeiDuanHaoLiWindow.CloseButtonTop = 56;
        WeiDuanHaoLiWindow.CloseButtonFill = Global.GetGameResImage("Images/Plate/shouChongDaLiWinClose_normal.png");
        WeiDuanHaoLiWindow.CloseButtonTransformFill = Global.GetGameResImage("Images/Plate/shouChongDaLiWinClose_hover.png");

        WeiDuanHaoLiWindow.ChildWindowClose = new ChildWindowCloseEventHandler((object s, EventArgs e) =>
        {
            CloseWeiDuanHaoLiWindow();
            return true;
        });

        InitBitmapWindow(WeiDuanHaoLiWindow);

        Root.Children.Add(WeiDuanHaoLiWindow);

        weiDuanHaoLiPart = U3DUtils.NEW<WeiDuanHaoLiPart>();
        weiDuanHaoLiPart.InitPartSize((int)(WeiDuanHaoLiWindow.BodyWidth), (int)(WeiDuanHaoLiWindow.BodyHeight));
        weiDuanHaoLiPart.InitPartData();
        weiDuanHaoLiPart.DPSelectedItem = new DPSelectedItemEventHandler((object s, DPSelectedItemEventArgs e) =>
        {
            // An item with ID 1 hides the icon. This lasts only until ProcessWeiDuanHaoLiIcon next
            // passes its throttle and finds GetWeiDuanHaoLiTaskID not above zero, at which point
            // it shows the icon again.
            if (e.ID == 1)
            {
                if (null != WeiDuanHaoLiIcon)
                {
                    WeiDuanHaoLiIcon.Visibility = false;
                }
            }
        });

        WeiDuanHaoLiWindow.SetContent(WeiDuanHaoLiWindow.Body, weiDuanHaoLiPart);
    }

    /// <summary>
    /// Mini-client icon. It needs the ShowWeiDuanIcon system parameter to be non-zero and the role
    /// level to reach the icon's minimum. All of these gates come before the throttle, so failing
    /// them never advances the timestamp.
    /// </summary>
    protected void ProcessWeiDuanHaoLiIcon()
    {
        if (!RightUpIconMgr.Instance().IsShowAll) return;

        //是否显示微端图标
        if (Global.GetSystemParamIntByName("ShowWeiDuanIcon") == 0)
        {
            return;
        }

        //等级不足时不显示
        if(Global.Data.roleData.Level < Global.GetIconsMinLevel((int)TipIconHelper.IconType.WEIDUAN_GIFT))
        {
            return;
        }

        double ticks = Global.GetCorrectLocalTime();
        if (ticks - LastWeiDuanHaoLiIconTicks < 10000)
        {
            return;
        }
        LastWeiDuanHaoLiIconTicks = ticks;

        int startID = GetWeiDuanHaoLiTaskID();

        // A positive task ID hides the icon. Zero or a negative value shows it, creating it if
        // needed.
        if (startID > 0)
        {
            if (null != WeiDuanHaoLiIcon)
            {
                WeiDuanHaoLiIcon.Visibility = false;
            }
        }
        else
        {
            if (null != WeiDuanHaoLiIcon)
            {
                if (!WeiDuanHaoLiIcon.Visibility)
                {
                    WeiDuanHaoLiIcon.Visibility = true;
                }
            }
            else
            {
                WeiDuanHaoLiIcon = U3DUtils.NEW<GIcon>();

                WeiDuanHaoLiIcon.Width = 48;
                WeiDuanHaoLiIcon.Height = 48;

                WeiDuanHaoLiIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/activity/weiduan_normal.png"));
                WeiDuanHaoLiIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/activity/weiduan_hover.png"));

                WeiDuanHaoLiIcon.TipType = TipIconType.DOWN;
                WeiDuanHaoLiIcon.Tip = Global.GetLang("点击查看微端大礼包");

                Canvas.SetLeft((UnityEngine.MonoBehaviour)WeiDuanHaoLiIcon, Global.GlobalMainWindow.ActualWidth - 467);
                Canvas.SetTop((UnityEngine.MonoBehaviour)WeiDuanHaoLiIcon, 10);

                Root.Children.Add(WeiDuanHaoLiIcon);

                // As with the rebate icon, the press disables the hint and stops the event. The
                // release opens the window only when it is not already open.
                WeiDuanHaoLiIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    WeiDuanHaoLiIcon.EnableHint = false;
                    e.stopPropagation();
                });

                WeiDuanHaoLiIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    if (!IsWeiDuanHaoLiWindow())
                    {
                        ShowWeiDuanHaoLiWindow();
                    }
                    e.stopPropagation();
                });

                RightUpIconMgr.Instance().AddAtPosition(WeiDuanHaoLiIcon, 3);
            }
        }
    }
    #endregion

    #region 宝库
    /// <summary>
    /// Treasure icon. It has no hide branch: once the level gate passes, every throttled check
    /// makes the icon visible again.
    /// </summary>
    protected void ProcessBaoKuIcon()
    {
        if (!RightUpIconMgr.Instance().IsShowAll) return;

        //等级不足时不显示
        if (Global.Data.roleData.Level < Global.GetIconsMinLevel((int)TipIconHelper.IconType.BAOKU_GIFT))
        {
            return;
        }

        double ticks = Global.GetCorrectLocalTime();
        if (ticks - LastBaoKuIconTicks < 10000)
        {
            return;
        }
        LastBaoKuIconTicks = ticks;

        if (null != BaoKuIcon)
        {
            if (!BaoKuIcon.Visibility)
            {
                BaoKuIcon.Visibility = true;
            }
        }
        else
        {
            BaoKuIcon = U3DUtils.NEW<GIcon>();

            BaoKuIcon.Width = 48;
            BaoKuIcon.Height = 48;

            BaoKuIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/activity/jindan1.png"));
            BaoKuIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/activity/jindan2.png"));

            BaoKuIcon.TipType = TipIconType.DOWN;
            BaoKuIcon.Tip = Global.GetLang("幸运金蛋中藏着大量的珍稀宝物与神兵利器");

            Canvas.SetLeft((UnityEngine.MonoBehaviour)BaoKuIcon, Global.GlobalMainWindow.ActualWidth - 413);
            Canvas.SetTop((UnityEngine.MonoBehaviour)BaoKuIcon, 10);

            Root.Children.Add(BaoKuIcon);

            // Here the press only stops the event. The hint is disabled on release, after the
            // window check.
            BaoKuIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
            {
                e.stopPropagation();
            });

            BaoKuIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
            {
                if (!IsShowingBaoKuDaJiangWindow())
                {
                    // Opens the egg window with false only when IsShowingBaoKuDaJiangWindow
                    // reports it is not already showing, so repeat clicks do not reopen it.
                    ShowZaDanWindow(false);
                }
                BaoKuIcon.EnableHint = false;
                e.stopPropagation();
            });

            // Registered at slot 2 of the icon manager.
            RightUpIconMgr.Instance().AddAtPosition(BaoKuIcon, 2);
        }
    }
    #endregion

    #region 大奖图标
    /// <summary>
    /// Big-award icon. It shows only when the role's BigAwardID is positive and
    /// Global.InBigAwardPeriod is true; if either fails, an existing icon is hidden.
    /// </summary>
    protected void ProcessBigAwardGiftIcon()
    {
        if (!RightUpIconMgr.Instance().IsShowAll) return;

        double ticks = Global.GetCorrectLocalTime();
        if (ticks - LastJugeShowBigAwardGiftIconTicks < 10000)
        {
            return;
        }
        LastJugeShowBigAwardGiftIconTicks = ticks;

        bool show = Global.Data.roleData.BigAwardID > 0;
        if (!Global.InBigAwardPeriod())
        {
            show = false;
        }

        if (!show)
        {
            if (null != BigAwardGiftIcon)
            {
                BigAwardGiftIcon.Visibility = false;
            }
        }
        else
        {
            if (null != BigAwardGiftIcon)
            {
                if (!BigAwardGiftIcon.Visibility)
                {
                    BigAwardGiftIcon.Visibility = true;
                }
            }
            else
            {
                BigAwardGiftIcon = U3DUtils.NEW<GIcon>();

                BigAwardGiftIcon.Width = 48;
                BigAwardGiftIcon.Height = 48;

                BigAwardGiftIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/Plate/hdtb_normal.png"));
                BigAwardGiftIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/Plate/hdtb_hover.png"));

                // Besides its images this icon carries a localized text label drawn in opaque
                // green (ARGB 255,0,255,0).
                BigAwardGiftIcon.Text = Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_RechargeGift"));
                BigAwardGiftIcon.TextColor = new SolidColorBrush(ColorSL.FromArgb(255, 0, 255, 0));

                BigAwardGiftIcon.TipType = TipIconType.DOWN;
                BigAwardGiftIcon.Tip = Global.GetLang("点击查看充值有礼详情");

                // Unlike most icons here, this one is never passed to
                // RightUpIconMgr.AddAtPosition; its placement comes only from this Canvas
                // position.
                Canvas.SetLeft((UnityEngine.MonoBehaviour)BigAwardGiftIcon, Global.GlobalMainWindow.ActualWidth - 359);
                Canvas.SetTop((UnityEngine.MonoBehaviour)BigAwardGiftIcon, 10);

                Root.Children.Add(BigAwardGiftIcon);

                BigAwardGiftIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    BigAwardGiftIcon.EnableHint = false;
                    e.stopPropagation();
                });

                BigAwardGiftIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    if (!IsShowGiftBagsWindow())
                    {
                        // Opens the shared gift-bags window with 4 as its second argument. The
                        // SongLi icon opens the same window with 5.
                        ShowGiftBagsWindow(false, 4);
                    }
                    e.stopPropagation();
                });
            }
        }
    }
    #endregion

    #region 送礼图标
    /// <summary>
    /// Gift-giving icon. It follows the same rule as the big-award icon, using SongLiID and
    /// Global.InSongLiPeriod instead.
    /// </summary>
    protected void ProcessSongLiGiftIcon()
    {
        if (!RightUpIconMgr.Instance().IsShowAll) return;

        double ticks = Global.GetCorrectLocalTime();
        if (ticks - LastJugeShowSongLiGiftIconTicks < 10000)
        {
            return;
        }
        LastJugeShowSongLiGiftIconTicks = ticks;

        bool show = Global.Data.roleData.SongLiID > 0;

        if (!Global.InSongLiPeriod())//活动未开始或开始但未到领取时间或已经过期
        {
            show = false;
        }

        if (!show)
        {
            if (null != SongLiGiftIcon)
            {
                SongLiGiftIcon.Visibility = false;
            }
        }
        else
        {
            if (null != SongLiGiftIcon)
            {
                if (!SongLiGiftIcon.Visibility)
                {
                    SongLiGiftIcon.Visibility = true;
                }
            }
            else
            {
                SongLiGiftIcon = U3DUtils.NEW<GIcon>();

                // This icon is 61x59, unlike the 48x48 used by most other icons here.
                SongLiGiftIcon.Width = 61;
                SongLiGiftIcon.Height = 59;

                SongLiGiftIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/Plate/hdtb_normal.png"));
                SongLiGiftIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/Plate/hdtb_hover.png"));

                SongLiGiftIcon.Text = Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_EventGifts"));
                SongLiGiftIcon.TextColor = new SolidColorBrush(ColorSL.FromArgb(255, 0, 255, 0));

                SongLiGiftIcon.TipType = TipIconType.DOWN;
                SongLiGiftIcon.Tip = Global.GetLang("点击查看活动送礼详情");

                // Placed at ActualWidth-304, the same left offset given to the XinQuDaLi icon.
                // Like the big-award icon, it is not registered with RightUpIconMgr.
                Canvas.SetLeft((UnityEngine.MonoBehaviour)SongLiGiftIcon, Global.GlobalMainWindow.ActualWidth - 304);
                Canvas.SetTop((UnityEngine.MonoBehaviour)SongLiGiftIcon, 10);

                Root.Children.Add(SongLiGiftIcon);

                SongLiGiftIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    e.stopPropagation();
                });

                SongLiGiftIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
                {
                    if (!IsShowGiftBagsWindow())
                    {
                        ShowGiftBagsWindow(false, 5);
                    }
                    e.stopPropagation();
                });
            }
        }
    }
    #endregion

    #region 登陆大礼图标
    /// <summary>
    /// Ignores result and always opens the login-gift window. The icon's click handler calls it
    /// with 0.
    /// </summary>
    public void OnGetDengluDaliLingquDataCompleted(int result)
    {
        ShowDengluDaliWindow();
    }

    /// <summary>
    /// Login-gift icon. When Global.IsTrueOfDengluDaliTime is false the method returns before the
    /// throttle, leaving any existing icon in whatever visibility it already has.
    /// </summary>
    public void ProcessDengluDaliIcon()
    {
        if (!RightUpIconMgr.Instance().IsShowAll) return;

        if (!Global.IsTrueOfDengluDaliTime())
        {
            return;
        }
        double ticks = Global.GetCorrectLocalTime();
        if (ticks - LastDengluDaliIconTicks < 10000)
        {
            return;
        }
        LastDengluDaliIconTicks = ticks;

        if (null != DengluDaliIcon)
        {
            if (!DengluDaliIcon.Visibility)
            {
                DengluDaliIcon.Visibility = true;
            }
        }
        else
        {
            DengluDaliIcon = U3DUtils.NEW<GIcon>();

            DengluDaliIcon.Width = 48;
            DengluDaliIcon.Height = 48;

            DengluDaliIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/activity/denglu_normal.png"));
            DengluDaliIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/activity/denglu_hover.png"));

            DengluDaliIcon.TipType = TipIconType.DOWN;
            DengluDaliIcon.Tip = Global.GetLang("点击查看登陆大礼");

            Canvas.SetLeft((UnityEngine.MonoBehaviour)DengluDaliIcon, Global.GlobalMainWindow.ActualWidth - 358);
            Canvas.SetTop((UnityEngine.MonoBehaviour)DengluDaliIcon, 10);

            Root.Children.Add(DengluDaliIcon);

            DengluDaliIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
            {
                e.stopPropagation();
            });

            DengluDaliIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
            {
                // Opens the window through OnGetDengluDaliLingquDataCompleted, and only when
                // IsShowDengluDaliWindow reports it is not open. The hint is disabled on every
                // release.
                if (!IsShowDengluDaliWindow())
                {
                    OnGetDengluDaliLingquDataCompleted(0);
                }
                DengluDaliIcon.EnableHint = false;
                e.stopPropagation();
            });

            // Registered at slot 4 of the icon manager.
            RightUpIconMgr.Instance().AddAtPosition(DengluDaliIcon, 4);
        }
    }
    #endregion

    #region 新区大礼
    /// <summary>
    /// New-server gift icon. After the level gate and the throttle it is always shown or created;
    /// this method never hides it.
    /// </summary>
    protected void ProcessXinQuDaLiIcon()
    {
		if (!RightUpIconMgr.Instance ().IsShowAll)
			return;
        if (Global.Data.roleData.Level < Global.GetIconsMinLevel((int)TipIconHelper.IconType.XINQU_GIFT))
        {
            return;
        }
        double ticks = Global.GetCorrectLocalTime();
        if (ticks - LastXinQuDaLiIconTicks < 10000)
        {
            return;
        }
        LastXinQuDaLiIconTicks = ticks;

        if (null != XinQuDaLiIcon)
        {
            if (!XinQuDaLiIcon.Visibility)
            {
                XinQuDaLiIcon.Visibility = true;
            }
        }
        else
        {
            XinQuDaLiIcon = U3DUtils.NEW<GIcon>();

            XinQuDaLiIcon.Width = 48;
            XinQuDaLiIcon.Height = 48;

            XinQuDaLiIcon.BodySource = new ImageBrush(Global.GetGameResImage("Images/activity/xinqudalei1.png"));
            XinQuDaLiIcon.NewSource = new ImageBrush(Global.GetGameResImage("Images/activity/xinqudalei2.png"));

            XinQuDaLiIcon.TipType = TipIconType.DOWN;
            XinQuDaLiIcon.Tip = Global.GetLang("点击查看新区大礼详情");

            Canvas.SetLeft((UnityEngine.MonoBehaviour)XinQuDaLiIcon, Global.GlobalMainWindow.ActualWidth - 304);
            Canvas.SetTop((UnityEngine.MonoBehaviour)XinQuDaLiIcon, 10);

            Root.Children.Add(XinQuDaLiIcon);

            XinQuDaLiIcon.MouseLeftButtonDown = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
            {
                e.stopPropagation();
            });

            XinQuDaLiIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object sender, MouseEvent e) =>
            {
                if (!IsShowHuoDongWindow())
                {
                    // Opens the activity window with false and 0, guarded by IsShowHuoDongWindow
                    // so a click on an open window does nothing.
                    ShowHuoDongWindow(false, 0);
                }
                XinQuDaLiIcon.EnableHint = false;
                e.stopPropagation();
            });

            // Registered at slot 0 of the icon manager.
            RightUpIconMgr.Instance().AddAtPosition(XinQuDaLiIcon, 0);
        }
    }
    /// <summary>
    /// Returns unless the icon exists, is visible and the activity window is closed. It then checks
    /// whether the level crossed 20 in this change. Example: oldlevel 19 and level 21 pass the
    /// test, while 20 to 21 or 18 to 19 do not.
    /// </summary>
    protected void FlashXinQuDaLiIcon(int oldlevel, int level, bool force)
    {
        if (null == XinQuDaLiIcon)
        {
            return;
        }
        if (!XinQuDaLiIcon.Visibility)
        {
            return;
        }
        if (IsShowHuoDongWindow())
        {
            return;
        }
        if (oldlevel < 20 && level >= 20)
        {
            if (force)
            {
            }
        }
    }
    #endregion
}
