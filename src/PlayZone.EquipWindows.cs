/*
 * Builds, toggles and tears down the equipment-related child windows of PlayZone. Each Show method
 * creates a GChildWindow and places it from the main window's size. It gives the window a title, a
 * close handler and a content part, and stores window and part in paired fields so later calls
 * find them. Close methods and close handlers reverse this by closing the window and clearing both
 * fields, destroying some parts first. The forge and sub-forge parts can hide their window through
 * DPSelectedItem, stamping a hide time that the ReShow methods read to show the window again once
 * 1000 time units have passed.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Tools;

public partial class PlayZone
{
    #region 子窗体
    #region 装备传承
    /// <summary>
    /// 显示装备传承窗口
    /// </summary>
    protected void ShowZhuangBeiChuanChengWindow()
    {
        // Only one instance is kept. An existing window is left untouched here, with no toggle or
        // re-show.
        if (null != ZhuangBeiChuanChengWindow)
        {
            return;
        }
        // The control event is dispatched before any window field is set.
        Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());
        ZhuangBeiChuanChengWindow = U3DUtils.NEW<GChildWindow>();
        // The left edge is the helper's result for width 1000 plus 105 + 78, i.e. 183 to the right
        // of it. The forge and sub-forge windows use the same +183.
        ZhuangBeiChuanChengWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 500 * 2) + 105 + 39 * 2;
        // The top is the helper's result for height 600 plus 50 - 10, i.e. 40 below it. The forge
        // windows use 50 - 16 = 34 instead.
        ZhuangBeiChuanChengWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 300 * 2) + 50 - 5 * 2;

        // The head spans the full 358 width and is 64 high, and the body starts at 64, directly
        // beneath it.
        ZhuangBeiChuanChengWindow.HeadLeft = 0;
        ZhuangBeiChuanChengWindow.HeadTop = 0;
        ZhuangBeiChuanChengWindow.HeadWidth = 179 * 2;
        ZhuangBeiChuanChengWindow.HeadHeight = 32 * 2;

        ZhuangBeiChuanChengWindow.BodyLeft = 0;
        ZhuangBeiChuanChengWindow.BodyTop = 32 * 2;
        ZhuangBeiChuanChengWindow.BodyWidth = 179 * 2;
        ZhuangBeiChuanChengWindow.BodyHeight = 389;
        this.InitChildWindow(ZhuangBeiChuanChengWindow, Global.GetLang("装备传承"));
        // The handler tears down only when the part exists. If the part is null it returns false
        // and neither field is cleared. On success the window field is nulled before the part is
        // destroyed, then true is returned.
        ZhuangBeiChuanChengWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            if (null != zhuangBeiChuanChengPart)
            {
                this.CloseChildWindow(s as GChildWindow);
                ZhuangBeiChuanChengWindow = null;
                zhuangBeiChuanChengPart.Destroy();
                zhuangBeiChuanChengPart = null;
                return true;
            }
            return false;
        };
        // The window joins Root before its part is built, so the SetContent call at the end fills
        // a window that is already in the tree.
        Root.Children.Add(ZhuangBeiChuanChengWindow);

        zhuangBeiChuanChengPart = U3DUtils.NEW<ZhuangBeiChuanChengPart>();
        zhuangBeiChuanChengPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/chuanCheng_bak.png"));
        // The part is the body less 18 in width and 9 in height, so 358x389 gives 340x380. The 9
        // matches the left offset passed to SetContent below.
        zhuangBeiChuanChengPart.InitPartSize((int)ZhuangBeiChuanChengWindow.BodyWidth - 9 * 2, (int)ZhuangBeiChuanChengWindow.BodyHeight - 9);
        zhuangBeiChuanChengPart.InitPartData();
        // An empty handler, so selections made in this part trigger nothing here.
        zhuangBeiChuanChengPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e) { };
        ZhuangBeiChuanChengWindow.SetContent(ZhuangBeiChuanChengWindow.BodyPresenter, zhuangBeiChuanChengPart, 9, 0);
    }
    #endregion
    #region 通天塔窗体
    /// <summary>
    /// 关闭试炼塔窗口
    /// </summary>
    public void CloseShiLianTaWindow()
    {
        // Both fields are cleared, so the next ShowShiLianTaWindow builds a new window and part.
        // The part is only dereferenced here, not destroyed.
        if (null != ShiLianTaWindow)
        {
            this.CloseChildWindow(ShiLianTaWindow);
            ShiLianTaWindow = null;
            shiLianTaPart = null;
        }
    }

    /// <summary>
    /// 显示试炼塔窗口
    /// </summary>
    public void ShowShiLianTaWindow()
    {
        // An existing window toggles. If hidden, it is re-placed and shown on top; if visible, it
        // is closed entirely.
        if (null != ShiLianTaWindow)
        {
            if (!ShiLianTaWindow.Visibility)
            {
                // Re-showing places the window using sizes 648 by 570, while first creation below
                // uses 304 by 377, so the two positions can differ.
                ShiLianTaWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 648);
                ShiLianTaWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 570);
                ShiLianTaWindow.Visibility = true;
                // ZZ is a counter shared through GChildWindow. Bumping it and raising this
                // window's z-index only when ZZ exceeds the current index puts the window above
                // windows raised earlier.
                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(ShiLianTaWindow))
                    Canvas.SetZIndex(ShiLianTaWindow, GChildWindow.ZZ);
            }
            else
            {
                this.CloseShiLianTaWindow();
            }
            return;
        }
        ShiLianTaWindow = U3DUtils.NEW<GChildWindow>();
        ShiLianTaWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 304);
        ShiLianTaWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 377);

        ShiLianTaWindow.HeadLeft = 0;
        ShiLianTaWindow.HeadTop = 0;
        ShiLianTaWindow.HeadWidth = 304;
        ShiLianTaWindow.HeadHeight = 64;

        ShiLianTaWindow.BodyLeft = 0;
        ShiLianTaWindow.BodyTop = 64;
        ShiLianTaWindow.BodyWidth = 304;
        ShiLianTaWindow.BodyHeight = 313;
        this.InitChildWindow(ShiLianTaWindow, Global.GetLang("通天塔"));
        // Closing from the window goes through CloseShiLianTaWindow, so both fields are cleared
        // the same way. True reports that the close happened.
        ShiLianTaWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseShiLianTaWindow();
            return true;
        };
        Root.Children.Add(ShiLianTaWindow);

        shiLianTaPart = U3DUtils.NEW<ShiLianTaPart>();
        shiLianTaPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/jingYanFuBen_bak.png"));
        // A body of 304x313 gives a 286x304 part.
        shiLianTaPart.InitPartSize((int)ShiLianTaWindow.BodyWidth - 9 * 2, (int)ShiLianTaWindow.BodyHeight - 9);
        shiLianTaPart.InitPartData();
        shiLianTaPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            // Selection ID 1 from the part closes the whole window. Other IDs are ignored.
            if (e.ID == 1)
            {
                CloseShiLianTaWindow();
            }
        };
        ShiLianTaWindow.SetContent(ShiLianTaWindow.BodyPresenter, shiLianTaPart, 9, 0);
    }
    #endregion
    #region 装备强化面板
    /// <summary>
    /// 关闭装备锻造窗口
    /// </summary>
    protected void CloseForgeWindow()
    {
        // forgePart is dereferenced without a check. The Show method and the close handler set and
        // clear it together with ForgeWindow.
        if (null != ForgeWindow)
        {
            this.CloseChildWindow(ForgeWindow);
            ForgeWindow = null;
            forgePart.Destroy();
            forgePart = null;
        }
    }
    /// <summary>
    /// 显示装备强化窗口
    /// </summary>
    protected void ShowForgeWindow()
    {
        if (null != ForgeWindow)
        {
            // Both branches return, so an existing forge window, hidden or visible, is neither
            // rebuilt nor toggled here. Showing a hidden one again is done by ReShowForgeWindow.
            if (HideForgeWindowTicks > 0)
            {
                return;
            }
            return;
        }
        Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());
        ForgeWindow = U3DUtils.NEW<GChildWindow>();
        ForgeWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 500 * 2) + 105 + 39 * 2;
        ForgeWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 300 * 2) + 50 - 8 * 2;

        ForgeWindow.HeadLeft = 0;
        ForgeWindow.HeadTop = 0;
        ForgeWindow.HeadWidth = 365;
        ForgeWindow.HeadHeight = 32 * 2;

        ForgeWindow.BodyLeft = 0;
        ForgeWindow.BodyTop = 32 * 2;
        ForgeWindow.BodyWidth = 365;
        // The body is 365x424 beneath a 64-high head, so the part becomes 347x415.
        ForgeWindow.BodyHeight = 212 * 2;
        this.InitChildWindow(ForgeWindow, Global.GetLang("装备强化"));
        ForgeWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            // Closing is refused while the part reports Forging. An error is shown as both info
            // message and box, and false leaves window and part in place.
            if (!forgePart.Forging)
            {
                this.CloseChildWindow(s as GChildWindow);
                ForgeWindow = null;
                forgePart.Destroy();
                forgePart = null;
                return true;
            }
            GGameInfocs.AddGameInfoMessage(
                GameInfoTypeIndexes.Error,
                ShowGameInfoTypes.ErrAndBox,
                StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_StrengthenInNoCanCloseWindow")))
            );
            return false;
        };
        Root.Children.Add(ForgeWindow);

        forgePart = U3DUtils.NEW<ForgePart>();
        forgePart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/dz_bak.png"));
        forgePart.InitPartSize((int)ForgeWindow.BodyWidth - 9 * 2, (int)ForgeWindow.BodyHeight - 9);
        forgePart.InitPartData();
        forgePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            // IDType 1 from the part hides the window without closing it and stamps the hide time.
            // ReShowForgeWindow reads that stamp to show the window again.
            if (e.IDType == 1)
            {
                HideForgeWindowTicks = Global.GetCorrectLocalTime();
                ForgeWindow.Visibility = false;
            }
        };
        ForgeWindow.SetContent(ForgeWindow.BodyPresenter, forgePart, 9, 0);
    }
    #endregion
    #region 装备精锻
    /// <summary>
    /// 关闭装备精锻窗口
    /// </summary>
    protected void CloseSubForgeWindow()
    {
        if (null != SubForgeWindow)
        {
            this.CloseChildWindow(SubForgeWindow);
            SubForgeWindow = null;
            // The part is destroyed after the window closes, and both fields are cleared so the
            // next show rebuilds them.
            MySubForgePart.Destroy();
            MySubForgePart = null;
        }
    }
    /// <summary>
    /// 显示装备精锻窗口
    /// </summary>
    protected void ShowSubForgeWindow(int theGoodsID = -1)
    {
        if (null != SubForgeWindow)
        {
            // Both branches return, so an existing window is kept as is, whatever the tick value.
            if (HideForgeWindowTicks > 0)
            {
                return;
            }
            return;
        }
        Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());
        SubForgeWindow = U3DUtils.NEW<GChildWindow>();
        SubForgeWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 500 * 2) + 105 + 39 * 2;
        SubForgeWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 300 * 2) + 50 - 8 * 2;

        SubForgeWindow.HeadLeft = 0;
        SubForgeWindow.HeadTop = 0;
        SubForgeWindow.HeadWidth = 365;
        // The head here is 39 high rather than 64, so the body starts at 39 and is 423 tall,
        // giving a 347x414 part.
        SubForgeWindow.HeadHeight = 39;

        SubForgeWindow.BodyLeft = 0;
        SubForgeWindow.BodyTop = 39;
        SubForgeWindow.BodyWidth = 365;
        SubForgeWindow.BodyHeight = 423;
        this.InitChildWindow(SubForgeWindow, Global.GetLang("装备精锻"));
        SubForgeWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            // Same guard as the forge window: closing while Forging shows the error and returns
            // false.
            if (!MySubForgePart.Forging)
            {
                this.CloseChildWindow(s as GChildWindow);
                SubForgeWindow = null;
                MySubForgePart.Destroy();
                MySubForgePart = null;
                return true;
            }
            GGameInfocs.AddGameInfoMessage(
                GameInfoTypeIndexes.Error,
                ShowGameInfoTypes.ErrAndBox,
                StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_StrengthenInNoCanCloseWindow")))
            );
            return false;
        };
        Root.Children.Add(SubForgeWindow);

        MySubForgePart = U3DUtils.NEW<SubForgePart>();
        MySubForgePart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/zengFuQiangHua_bak.png"));
        MySubForgePart.InitPartSize((int)SubForgeWindow.BodyWidth - 9 * 2, (int)SubForgeWindow.BodyHeight - 9);
        MySubForgePart.InitPartData();
        MySubForgePart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.IDType == 1)
            {
                // This is the stamp that ReShowSubForgeWindow checks, kept apart from the forge
                // window's own stamp.
                HideSubForgeWindowTicks = Global.GetCorrectLocalTime();
                SubForgeWindow.Visibility = false;
            }
        };
        // theGoodsID is -1 when the caller passes none. It reaches the part after InitPartData and
        // before SetContent.
        MySubForgePart.SetNeedGoodsIcon(theGoodsID);
        SubForgeWindow.SetContent(SubForgeWindow.BodyPresenter, MySubForgePart, 9, 0);
    }
    #endregion
    #region 魂器回收
    /// <summary>
    /// 关闭魂器回收窗口
    /// </summary>
    protected void CloseHunqiSHWindow()
    {
        // Both fields are cleared without destroying the part, so the next show builds a fresh
        // pair.
        if (null != HunQiHuiShouWindow)
        {
            this.CloseChildWindow(HunQiHuiShouWindow);
            HunQiHuiShouWindow = null;
            hunQiHuiShouPart = null;
        }
    }

    /// <summary>
    /// 显示魂器回收窗口
    /// </summary>
    protected void ShowHunqiSHWindow()
    {
        // Same toggle as the tower window: a hidden window is re-placed and raised, and a visible
        // one is closed.
        if (null != HunQiHuiShouWindow)
        {
            if (!HunQiHuiShouWindow.Visibility)
            {
                // Re-showing uses the same 730 by 650 sizes with +105 and +50 as first creation,
                // so the window returns to its original spot.
                HunQiHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
                HunQiHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;
                HunQiHuiShouWindow.Visibility = true;
                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(HunQiHuiShouWindow))
                    Canvas.SetZIndex(HunQiHuiShouWindow, GChildWindow.ZZ);
            }
            else
            {
                this.CloseHunqiSHWindow();
            }
            return;
        }

        HunQiHuiShouWindow = U3DUtils.NEW<GChildWindow>();
        HunQiHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
        HunQiHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;

        HunQiHuiShouWindow.HeadLeft = 0;
        HunQiHuiShouWindow.HeadTop = 0;
        HunQiHuiShouWindow.HeadWidth = 138 * 2;
        HunQiHuiShouWindow.HeadHeight = 32 * 2;

        HunQiHuiShouWindow.BodyLeft = 0;
        HunQiHuiShouWindow.BodyTop = 32 * 2;
        HunQiHuiShouWindow.BodyWidth = 138 * 2;
        // The body is 276x356 beneath a 64 head, so the part becomes 258x347.
        HunQiHuiShouWindow.BodyHeight = 178 * 2;
        this.InitChildWindow(HunQiHuiShouWindow, Global.GetLang("魂器回收"));
        HunQiHuiShouWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseHunqiSHWindow();
            return true;
        };
        Root.Children.Add(HunQiHuiShouWindow);

        hunQiHuiShouPart = U3DUtils.NEW<HunQiHuiShouPart>();
        hunQiHuiShouPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/hunqiHuishou_bak.png"));
        hunQiHuiShouPart.InitPartSize((int)HunQiHuiShouWindow.BodyWidth - 9 * 2, (int)HunQiHuiShouWindow.BodyHeight - 9);
        // Only the background and size are set on this part before SetContent. No data init or
        // selection handler is assigned here.
        HunQiHuiShouWindow.SetContent(HunQiHuiShouWindow.BodyPresenter, hunQiHuiShouPart, 9, 0);
    }
    #endregion
    #region 徽章回收
    /// <summary>
    /// 关闭徽章回收窗口
    /// </summary>
    protected void CloseHuiZhangSHWindow()
    {
        // Mirrors CloseHunqiSHWindow for its own pair of fields.
        if (null != HuiZhangHuiShouWindow)
        {
            this.CloseChildWindow(HuiZhangHuiShouWindow);
            HuiZhangHuiShouWindow = null;
            huiZhangHuiShouPart = null;
        }
    }

    /// <summary>
    /// 显示徽章回收窗口
    /// </summary>
    protected void ShowHuiZhangSHWindow()
    {
        // Same layout, placement and toggle as ShowHunqiSHWindow, with its own fields, title and
        // background image.
        if (null != HuiZhangHuiShouWindow)
        {
            if (!HuiZhangHuiShouWindow.Visibility)
            {
                HuiZhangHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
                HuiZhangHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;
                HuiZhangHuiShouWindow.Visibility = true;
                GChildWindow.ZZ++;
                if (GChildWindow.ZZ > Canvas.GetZIndex(HuiZhangHuiShouWindow))
                    Canvas.SetZIndex(HuiZhangHuiShouWindow, GChildWindow.ZZ);
            }
            else
            {
                this.CloseHuiZhangSHWindow();
            }
            return;
        }

        HuiZhangHuiShouWindow = U3DUtils.NEW<GChildWindow>();
        HuiZhangHuiShouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 730) + 105;
        HuiZhangHuiShouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 650) + 50;

        HuiZhangHuiShouWindow.HeadLeft = 0;
        HuiZhangHuiShouWindow.HeadTop = 0;
        HuiZhangHuiShouWindow.HeadWidth = 138 * 2;
        HuiZhangHuiShouWindow.HeadHeight = 32 * 2;

        HuiZhangHuiShouWindow.BodyLeft = 0;
        HuiZhangHuiShouWindow.BodyTop = 32 * 2;
        HuiZhangHuiShouWindow.BodyWidth = 138 * 2;
        HuiZhangHuiShouWindow.BodyHeight = 178 * 2;
        this.InitChildWindow(HuiZhangHuiShouWindow, Global.GetLang("徽章回收"));
        HuiZhangHuiShouWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseHuiZhangSHWindow();
            return true;
        };
        Root.Children.Add(HuiZhangHuiShouWindow);

        huiZhangHuiShouPart = U3DUtils.NEW<HuiZhangHuiShouPart>();
        huiZhangHuiShouPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/huizhangHuishou_bak.png"));
        huiZhangHuiShouPart.InitPartSize((int)HuiZhangHuiShouWindow.BodyWidth - 9 * 2, (int)HuiZhangHuiShouWindow.BodyHeight - 9);
        // As with the other recycle part, only the background and size are set before SetContent.
        HuiZhangHuiShouWindow.SetContent(HuiZhangHuiShouWindow.BodyPresenter, huiZhangHuiShouPart, 9, 0);
    }
    #endregion
    #region 兑换
    /// <summary>
    /// 关闭兑换窗口
    /// </summary>
    protected void CloseDuiHuanWindow()
    {
        // Clears the window and part fields without destroying the part.
        if (null != DuiHuanWindow)
        {
            this.CloseChildWindow(DuiHuanWindow);
            DuiHuanWindow = null;
            duiHuanPart = null;
        }
    }

    /// <summary>
    /// 显示兑换窗口
    /// </summary>
    protected void ShowDuiHuanWindow()
    {
        if (null != DuiHuanWindow)
        {
            if (!DuiHuanWindow.Visibility)
            {
                // When ParcelWindow is open, SetChildCoordinate receives both windows before Left
                // and Top are assigned just below.
                if (null != ParcelWindow && ParcelWindow.Visibility)
                {
                    Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, DuiHuanWindow, ParcelWindow);
                }
                DuiHuanWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 276);
                DuiHuanWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 394);
                DuiHuanWindow.Visibility = true;
                GChildWindow.ZZ++;
                // Same raise-to-top step as the other toggled windows, using the shared ZZ
                // counter.
                if (GChildWindow.ZZ > Canvas.GetZIndex(DuiHuanWindow))
                    Canvas.SetZIndex(DuiHuanWindow, GChildWindow.ZZ);
            }
            else
            {
                this.CloseDuiHuanWindow();
            }
            return;
        }
        DuiHuanWindow = U3DUtils.NEW<GChildWindow>();
        DuiHuanWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 276);
        DuiHuanWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 394);

        DuiHuanWindow.HeadLeft = 0;
        DuiHuanWindow.HeadTop = 0;
        DuiHuanWindow.HeadWidth = 276;
        DuiHuanWindow.HeadHeight = 39;

        DuiHuanWindow.BodyLeft = 0;
        DuiHuanWindow.BodyTop = 39;
        DuiHuanWindow.BodyWidth = 276;
        DuiHuanWindow.BodyHeight = 355;

        // Left and Top were already set from 276 by 394 above. This branch either passes both
        // windows to SetChildCoordinate or assigns those same values again.
        if (null != ParcelWindow && ParcelWindow.Visibility)
        {
            Super.SetChildCoordinate((int)Global.GlobalMainWindow.ActualWidth, (int)Global.GlobalMainWindow.ActualHeight, DuiHuanWindow, ParcelWindow);
        }
        else
        {
            DuiHuanWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 276);
            DuiHuanWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 394);
        }
        this.InitChildWindow(DuiHuanWindow, Global.GetLang("兑 换"));

        DuiHuanWindow.ChildWindowClose = delegate(object s, EventArgs e)
        {
            CloseDuiHuanWindow();
            return true;
        };
        Root.Children.Add(DuiHuanWindow);

        duiHuanPart = U3DUtils.NEW<DuiHuanPart>();
        duiHuanPart.BodyBackgroundURL = new ImageURL(Global.GetGameResImageURL("Images/Plate/zhuangbeiFenjie_bak.png"));
        // A body of 276x355 gives a 258x346 part. As with the recycle windows, no data init or
        // selection handler is set.
        duiHuanPart.InitPartSize((int)DuiHuanWindow.BodyWidth - 9 * 2, (int)DuiHuanWindow.BodyHeight - 9);
        DuiHuanWindow.SetContent(DuiHuanWindow.BodyPresenter, duiHuanPart, 9, 0);
    }
    #endregion
    #region 重新显示子窗口
    /// <summary>
    /// 重新显示精锻窗体
    /// </summary>
    protected void ReShowSubForgeWindow()
    {
        // A tick of 0 or less means no hide is pending. The sub-forge DPSelectedItem handler sets
        // it and the step below clears it.
        if (HideSubForgeWindowTicks <= 0)
        {
            return;
        }
        if (null == SubForgeWindow)
        {
            return;
        }
        // A visible window needs nothing, and the tick is left set in that case.
        if (SubForgeWindow.Visibility)
        {
            return;
        }

        double dtm = Global.GetCorrectLocalTime();
        // For example, if the window was hidden at 50000 and the check runs at 50600, the gap is
        // 600 and the window stays hidden. At 51200 the gap is 1200 and it is shown.
        if (dtm - HideSubForgeWindowTicks < 1000)
        {
            return;
        }
        // Clearing the tick first makes later calls stop at the first guard until the part hides
        // the window again.
        HideSubForgeWindowTicks = 0;
        SubForgeWindow.Visibility = true;
    }

    /// <summary>
    /// 重新显示强化窗体
    /// </summary>
    protected void ReShowForgeWindow()
    {
        // Same sequence as ReShowSubForgeWindow, driven by HideForgeWindowTicks, which the forge
        // part's IDType 1 selection sets.
        if (HideForgeWindowTicks <= 0)
        {
            return;
        }
        if (null == ForgeWindow)
        {
            return;
        }
        if (ForgeWindow.Visibility)
        {
            return;
        }

        double dtm = Global.GetCorrectLocalTime();
        // The same 1000-unit wait applies, so a window hidden at 20000 reappears on the first call
        // at 21000 or later.
        if (dtm - HideForgeWindowTicks < 1000)
        {
            return;
        }
        HideForgeWindowTicks = 0;
        ForgeWindow.Visibility = true;
    }
    #endregion
    #endregion
    #region 强化大师
    /// <summary>
    /// 关闭强化大师窗口
    /// </summary>
    protected void CloseEnhanceWindow()
    {
        // enhancePart is destroyed without a null check, so it must be set whenever EnhanceWindow
        // is.
        if (null != EnhanceWindow)
        {
            this.CloseChildWindow(EnhanceWindow);
            EnhanceWindow = null;
            enhancePart.Destroy();
            enhancePart = null;
        }
    }
    #endregion 强化大师
}
