/*
 * Manages the play screen's heads-up parts: pointer hit-tests over the info box and tracked
 * windows, the main quick-key bar, the experience bar, the leader and target face panels, window
 * bookkeeping, the radar map, and hiding the positioning window. ShowObjectRoleFace records the
 * selected target in objectFaceID, ObjectFaceType and OtherFaceType. NotifyLeaderRoleFace and
 * NotifyRoleFace read those fields, so a target is only refreshed after ShowObjectRoleFace has
 * chosen it. Each Init*Window method sets a window up through Super and adds it to a list, and the
 * matching Close* method removes it again. The top-window search and the MouseInAny* hit-tests
 * scan those lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using AldaRix.Tools.AStarEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using AldaRix.Drawing;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
	#region //【询问】碰到GameInfoBox时光标不移动问题！
    /// <summary>
    /// [mark 20120621] 确保游戏信息框在自己的Rect区域上移动鼠标时不会改变光标
    /// </summary>
    /// <param name="e"></param>
    public bool MouseInGameInfoBox(MouseEvent e) 
    {
        // With no info box there is nothing to hit, so the pointer is reported as outside.
        if (null == GameInfobox)
            return false;

		MousePosition MP = new MousePosition(e);
		// The pointer is converted to coordinates local to the box before the bounds test, then
		// passed on as a Vector3 with z set to 0.
		Point p = MP.GetPosition(GameInfobox);

        if (GameInfobox.GetBoundsRect().Contains(new UnityEngine.Vector3((float)p.X, (float)p.Y, 0)))
        {
            // The cursor is reset to the global game cursor only while GameCursorImageID is below
            // 100. IDs of 100 or more are left as they are.
            if (Global.Data.GameCursorImageID < 100)
            {
                Global.SetGlobalGameCursor();
            }
            return true;
        }
        else return false;
    }
    #endregion
    #region //快捷栏 初始化与按钮

    /// <summary>
    /// Main Quick Tool Bar Initiation
    /// </summary>
    protected void InitMainQuickKeyBar()
    {
        // Super.InitMainQuickKeys runs before Super.GData.MainQuickKeyItems is read on the
        // following lines; keep this order.
        Super.InitMainQuickKeys();
        MainQuickBar = U3DUtils.NEW<GQuickKeyBar>();
        MainQuickBar.QuickKeyItems = Super.GData.MainQuickKeyItems;
        MainQuickBar.QuickKeyType = 0;          //热键类型:0=物品和技能热键类|1=面板开关热键类
        // The handler only reacts to selections with IDType 0. Any other IDType is ignored.
        MainQuickBar.DPSelectedItem = (object s, DPSelectedItemEventArgs e)=> 
        {
            if (e.IDType == 0)
            {
                // The animation is placed on Root, so its position is the BottomMenu offset plus
                // the bar's offset inside BottomMenu. For example, BottomMenu at left 200 and the
                // bar at 43 give x = 243. The offsets are read when the event fires, after the
                // Canvas.SetLeft/SetTop calls below.
                int x = (int)(Canvas.GetLeft(BottomMenu) + Canvas.GetLeft(MainQuickBar));
                int y = (int)(Canvas.GetTop(BottomMenu) + Canvas.GetTop(MainQuickBar));
                MainQuickBar.NewSkillAnimation(Root, e.ID, e.Index, e.MagicType, x, y);
            }
        };

        // Called after the items and the key type have been assigned.
        MainQuickBar.InitPartData();
        Canvas.SetLeft(MainQuickBar, 43);
        Canvas.SetTop(MainQuickBar, 43);
        Canvas.SetZIndex(MainQuickBar, 2);
        // The bar is a child of BottomMenu, so the 43/43 position set above is relative to
        // BottomMenu, not to Root.
        BottomMenu.Children.Add(MainQuickBar);
    }

    protected void InitOtherQuickKeyBar(){}

    /// <summary>
    /// 经验变化通知角色面板
    /// </summary>
    protected void NotifyLeaderRoleInterPower(){}

    #endregion      //快捷栏 初始化与按钮

    #region //经验进度条

    /// <summary>
    /// 在角色经验变化后更新经验进度条
    /// </summary>
    protected void RefreshLeaderExprienceBar() 
    {
		int rolelevel = Global.Data.roleData.Level;
		int count = Global.Data.LevelUpExperienceList.Length;
		long[] exp = Global.Data.LevelUpExperienceList;
		RoleData roa = Global.Data.roleData;
		Dictionary<int, double> ratio = Global.Data.LevelUpExpProportionList;

        double max = 0;
		// The experience table is only used when Level is a valid index into
		// LevelUpExperienceList. For example, with 100 entries, levels 0 to 99 use the table and
		// level 100 or higher shows a full bar.
		if (Global.Data.roleData.Level <= Global.Data.LevelUpExperienceList.Length - 1)
		{
			// max starts as the table entry at the role's current level. Inside this branch the
			// Math.Min clamp leaves the index at Level.
			max = Global.Data.LevelUpExperienceList[Math.Min(Global.Data.roleData.Level, Global.Data.LevelUpExperienceList.Length - 1)];   // [mark] 可能玩家的等级超出等级处理的范围，要注意！
			double value = 0;
		    // A proportion found for the role's ChangeLifeCount scales the requirement. For
		    // example, an entry of 1000 with a ratio of 1.5 gives max = 1500. With no entry for
		    // that count, max is left unscaled.
		    if (Global.Data.LevelUpExpProportionList.TryGetValue(Global.Data.roleData.ChangeLifeCount, out value))
		    {
		        max = max * value;
		    }
		    // Guards the divisions below. A zero or negative requirement shows 0% with an empty
		    // value text.
		    if (max > 0)
		    {
				// Example: 750 experience out of 1500 gives EXPPercent 0.5, text "50%" and
				// ExpValue "750 / 1500". The int cast truncates, so 999 / 1000 shows "99%".
				LeaderExperience.EXPPercent = Global.Data.roleData.Experience / max;
				LeaderExperience.ProgressText = StringUtil.substitute("{0}%", (int)(Global.Data.roleData.Experience / max * 100));
				LeaderExperience.ExpValue = string.Format("{0} / {1}", Global.Data.roleData.Experience, max);
		    }
		    else
		    {
				LeaderExperience.ProgressText = StringUtil.substitute("0%");
				LeaderExperience.ExpValue = string.Empty ;
				LeaderExperience.EXPPercent = 0;
		    }
			// The tooltip fills the localized ExpPrompt template with the experience and max. It
			// is only set in this in-range branch.
			LeaderExperience.ProgressTip = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("PlayZone_GameCtrl_ExpPrompt")), Global.Data.roleData.Experience, max);
		}
		else
		{
			// Past the end of the table the bar is pinned full and shows the raw experience with
			// no denominator.
			LeaderExperience.EXPPercent = 1;
			LeaderExperience.ProgressText = StringUtil.substitute("100%");
			LeaderExperience.ExpValue = string.Format("{0}", Global.Data.roleData.Experience);
		}
	}

    /// <summary>
    /// 根据属性值通知自己头像上的HP栏
    /// </summary>
    /// <param name="enemyRoleID"></param>
    /// <param name="refreshLeader"></param>
    protected void NotifyLeaderRoleFace(int enemyRoleID, bool refreshLeader = true)
    {
        #region Leader
        // The leader part runs only when the caller asks for it and the panel exists.
        if (refreshLeader && null != LeaderRoleFace)
        {
            double MaxValue = 0;
            if (Global.Data.roleData.MaxLifeV > 0)
            {
                MaxValue = Global.Data.roleData.MaxLifeV;   // [mark] 必须采取这种方式，否则由于Global.Data.roleData.MaxLifeV为int类型，被除数和除数会自动强制转换
                LeaderRoleFace.LifePercent = Global.Data.roleData.LifeV / MaxValue;
                // This writes back into the shared Global.Data.roleData: LifeV is clamped to
                // MaxLifeV in place. The percent on the line above is computed from the value
                // before the clamp. For magic, further down, the clamp comes first.
                Global.Data.roleData.LifeV = Math.Min(Global.Data.roleData.LifeV, (int)MaxValue);
                LeaderRoleFace.LifeText = StringUtil.substitute("{0}/{1}", Global.Data.roleData.LifeV, MaxValue);
            }
            if (Global.Data.roleData.MaxMagicV > 0)
            {
                MaxValue = Global.Data.roleData.MaxMagicV;
                Global.Data.roleData.MagicV = Math.Min(Global.Data.roleData.MagicV, (int)MaxValue);
                LeaderRoleFace.MagicPercent = Global.Data.roleData.MagicV / MaxValue;
                LeaderRoleFace.MagicText = StringUtil.substitute("{0}/{1}", Global.Data.roleData.MagicV, MaxValue);
            }
            // The level, change-life count and VIP level are pushed on every leader refresh.
            LeaderRoleFace.SetLevelAndChange(Global.Data.roleData.Level, Global.Data.roleData.ChangeLifeCount);
			LeaderRoleFace.VipLev = Global.GetVIPLeve();
        }
        #endregion

        #region Object
        // The target part needs an existing ObjectRoleFace and either it or MonsterFace visible.
        // It also needs enemyRoleID to match the target recorded by ShowObjectRoleFace.
        if (null == ObjectRoleFace) return;
        if (!ObjectRoleFace.Visibility && !MonsterFace.Visibility) return;
        if (objectFaceID != enemyRoleID) return;

        // Only Other and FakeRole targets are refreshed here. Any other type leaves the panels
        // unchanged.
        if (ObjectFaceType == GSpriteTypes.Other)
        {
            RoleData otherData = null;
            if (Global.Data.OtherRoles.ContainsKey(objectFaceID))
            {
                // If the ID is no longer in OtherRoles, the panel keeps its previous values.
                Global.Data.OtherRoles.TryGetValue(objectFaceID, out otherData);

                ObjectRoleFace.VLevel = Global.FormatRoleLevel(otherData);
                ObjectRoleFace.RoleID = otherData.RoleID;
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.Other;
                ObjectRoleFace.StallName = otherData.StallName;
                // The bars are only updated when the maximum is positive, which avoids dividing by
                // zero. Otherwise the previous percent stays.
                if (otherData.MaxLifeV > 0)
                {
                    // The explicit double casts avoid integer division. For example, 30 / 40 gives
                    // 0.75 rather than 0.
                    ObjectRoleFace.LifePercent = (double)otherData.LifeV / (double)otherData.MaxLifeV;
                }
                if (otherData.MaxMagicV > 0)
                {
                    ObjectRoleFace.MagicPercent = (double)otherData.MagicV / (double)otherData.MaxMagicV;
                }
            }
        }
        else if (ObjectFaceType == GSpriteTypes.FakeRole)
        {
            FakeRoleData otherData = null;
            if (Global.Data.FakeRoles.ContainsKey(objectFaceID))
            {
                Global.Data.FakeRoles.TryGetValue(objectFaceID, out otherData);
                // FakeRole values come from MyRoleDataMini. Here RoleID is taken from
                // MyRoleDataMini.RoleID, while ShowObjectRoleFace and NotifyRoleFace assign
                // FakeRoleID.
                ObjectRoleFace.VLevel = Global.FormatRoleLevel(otherData.MyRoleDataMini);
                ObjectRoleFace.RoleID = otherData.MyRoleDataMini.RoleID;
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.FakeRole;
                if (otherData.MyRoleDataMini.MaxLifeV > 0)
                {
                    ObjectRoleFace.LifePercent = (double)otherData.MyRoleDataMini.LifeV / (double)otherData.MyRoleDataMini.MaxLifeV;
                }
                if (otherData.MyRoleDataMini.MaxMagicV > 0)
                {
                    ObjectRoleFace.MagicPercent = (double)otherData.MyRoleDataMini.MagicV / (double)otherData.MyRoleDataMini.MaxMagicV;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 根据属性值通知自己头像上的HP栏 和 对方头像上的HP栏
    /// </summary>
    /// <param name="injuredRoleID">Demage object ID</param>
    /// <param name="attackerRoleID">Demage doer ID</param>
    /// <param name="refreshLeader"></param>
    protected void NotifyRoleFace(int injuredRoleID, int attackerRoleID, bool refreshLeader = false)
    {
        #region Leader
        // The attacker ID is passed through, so the target panel is refreshed when the attacker is
        // the current target. The leader panel is only refreshed when refreshLeader is true, which
        // is false by default here.
        NotifyLeaderRoleFace(attackerRoleID, refreshLeader);
        #endregion

        #region Object
        // The second pass works with the injured ID. It stops when no target panel type is active
        // or the injured one is not the current target.
        if (OtherFaceType == OtherFaceTypes.None ||              // HPBar 不可见
            objectFaceID != injuredRoleID)               // "受伤者ID"不是谁不等于"当前对象ID"
        {
            return;
        }

        // A boss panel receives the raw LifeV through UpdateLife. A normal monster panel receives
        // LifeV / MaxLifeV. Both are skipped when MaxLifeV is not positive.
        if (ObjectFaceType == GSpriteTypes.Monster)          // 怪物
        {
            MonsterData monsterData = null;
            if (Global.Data.SystemMonsters.ContainsKey(objectFaceID))
            {
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.Monster;

                Global.Data.SystemMonsters.TryGetValue(objectFaceID, out monsterData);
                if (monsterData.MaxLifeV > 0)
                {
                    if (OtherFaceType == OtherFaceTypes.BOSS)           // BOSS
                    {
                        BossFace.UpdateLife(monsterData.LifeV);
                    }
                    else if (OtherFaceType == OtherFaceTypes.Monster)   // 怪物
                    {
                        MonsterFace.LifePercent = monsterData.LifeV / monsterData.MaxLifeV;
                    }
                }
            }
        }
        else if (ObjectFaceType == GSpriteTypes.BiaoChe)
        {
            if (Global.Data.BiaoChes.ContainsKey(objectFaceID))
            {
                
            }
        }
        else if (ObjectFaceType == GSpriteTypes.JunQi)
        {
            if (Global.Data.JunQis.ContainsKey(objectFaceID))
            {
                
            }
        }
        else if (ObjectFaceType == GSpriteTypes.Other)       // 玩家角色
        {
            // Same lookup and update as the Other branch of NotifyLeaderRoleFace, keyed by the
            // injured target.
            RoleData otherData = null;
            if (Global.Data.OtherRoles.ContainsKey(objectFaceID))
            {
                Global.Data.OtherRoles.TryGetValue(objectFaceID, out otherData);
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.Other;
                ObjectRoleFace.VLevel = Global.FormatRoleLevel(otherData);
                ObjectRoleFace.RoleID = otherData.RoleID;
                ObjectRoleFace.StallName = otherData.StallName;
                if (otherData.MaxLifeV > 0)
                {
                    ObjectRoleFace.LifePercent = (double)otherData.LifeV / (double)otherData.MaxLifeV;
                }
                if (otherData.MaxMagicV > 0)
                {
                    ObjectRoleFace.MagicPercent = (double)otherData.MagicV / (double)otherData.MaxMagicV;
                }
            }
        }
        else if (ObjectFaceType == GSpriteTypes.FakeRole)    // 伙伴角色
        {
            FakeRoleData otherData = null;
            if (Global.Data.FakeRoles.ContainsKey(objectFaceID))
            {
                Global.Data.FakeRoles.TryGetValue(objectFaceID, out otherData);
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.FakeRole;
                ObjectRoleFace.VLevel = Global.FormatRoleLevel(otherData.MyRoleDataMini);
                // For FakeRole targets the panel's RoleID is the FakeRoleID.
                ObjectRoleFace.RoleID = otherData.FakeRoleID;
                if (otherData.MyRoleDataMini.MaxLifeV > 0)
                {
                    ObjectRoleFace.LifePercent = (double)otherData.MyRoleDataMini.LifeV / (double)otherData.MyRoleDataMini.MaxLifeV;
                }
                if (otherData.MyRoleDataMini.MaxMagicV > 0)
                {
                    ObjectRoleFace.MagicPercent = (double)otherData.MyRoleDataMini.MagicV / (double)otherData.MyRoleDataMini.MaxMagicV;
                }
            }
        }
        #endregion
    }
    #endregion

    #region ChildWindow Container

    /// <summary>
    /// 移除并关闭子窗体
    /// </summary>
    /// <param name="childWindow"></param>
    protected void CloseChildWindow(GChildWindow childWindow)
    {
        // The window is dropped from ChildWindowList before Super closes it on Root. After that,
        // hit-tests and the top-window search no longer see it.
        Global.ArrayRemove(ChildWindowList, childWindow);
        Super.CloseChildWindow(Root, childWindow);
    }

    protected void InitChildWindow(GChildWindow childWindow, string title)
    {
        // After Super sets the window up, it is added to ChildWindowList. A window that is not
        // initialised through these methods is never found by CloseMostTopChildWindow or
        // MouseInAnyChildWindow.
        Super.InitChildWindow(childWindow, title);
        ChildWindowList.Add(childWindow);
    }

    protected void InitChildWindow1(GChildWindow childWindow, string title)
    {
        // Same registration as InitChildWindow, through Super.InitChildWindow1.
        Super.InitChildWindow1(childWindow, title);
        ChildWindowList.Add(childWindow);
    }

    protected void LimitChildWindowRange(GChildWindow childWindow)
    {
        // Gives the window the scene's map point from scene.GetMapPoint().
        childWindow.MapPoint = scene.GetMapPoint();
    }

    /// <summary>
    /// 依次关闭Z轴最高的窗口
    /// </summary>
    /// <returns></returns>
    protected bool CloseMostTopChildWindow()
    {
        bool isClosed = false;
        if (ChildWindowList.Count <= 0) return isClosed;

        // Only visible windows are candidates, and only a strictly greater Z index replaces the
        // current pick. Because zIndex starts at 0, a window at Z 0 or below is never chosen. Ties
        // keep the earliest in the list, so Z values 3, 5, 5 pick the second window.
        int zIndex = 0;
        GChildWindow cw = null;
        for (int i = 0; i < ChildWindowList.Count; i++)
        {
            if (!ChildWindowList[i].Visibility) continue;
            
            int current = (int)Canvas.GetZIndex(ChildWindowList[i]);
            if (current > zIndex)
            {
                zIndex = current;
                cw = ChildWindowList[i]; ;
            }
        }
        if (null != cw)
        {
            isClosed = true;
            // The close goes through the window's own NotifyClose(-1), not CloseChildWindow.
            // Whether the window leaves ChildWindowList depends on what NotifyClose triggers.
            cw.NotifyClose(-1);
        }
        return isClosed;
    }

    /// <summary>
    /// [非public方法] 查找子窗体容器中Z轴最高的窗体
    /// </summary>
    /// <returns></returns>
    protected GChildWindow GetMostTopChildWindow()
    {
        // Uses the same selection rule as CloseMostTopChildWindow, but returns the window without
        // closing it. It returns null when the list is empty or no visible window has a Z index
        // above 0.
        if (ChildWindowList.Count <= 0) return null;

        int zIndex = 0;
        GChildWindow cw = null;
        for (int i = 0; i < ChildWindowList.Count; i++)
        {
            if (!ChildWindowList[i].Visibility) continue;

            int current = (int)Canvas.GetZIndex(ChildWindowList[i]);
            if (current > zIndex)
            {
                zIndex = current;
                cw = ChildWindowList[i]; ;
            }
        }

        return cw;
    }
    public bool MouseInAnyChildWindow(MouseEvent e)
    {
        // Hidden windows are skipped. The first visible window whose bounds contain the pointer,
        // in window-local coordinates, ends the search.
        for (int i = 0; i < ChildWindowList.Count; i++)
        {
            if (!ChildWindowList[i].Visibility) continue;

			MousePosition MP = new MousePosition(e);
			Point p = MP.GetPosition(ChildWindowList[i]);
            if (ChildWindowList[i].GetBoundsRect().Contains(p))
            {
                if (Global.Data.GameCursorImageID < 100)
                {
                    Global.SetGlobalGameCursor();
                }
                return true;
            }
        }
        return false;
    }

    protected void CloseNoTitleWindow(NoTitleWindow noTitleWindow)
    {
        // Removed from NoTitleWindowList before Super closes it on Root, as with child windows.
        Global.ArrayRemove(NoTitleWindowList, noTitleWindow);
        Super.CloseNoTitleWindow(Root, noTitleWindow);
    }

    protected void InitNoTitleWindow(NoTitleWindow noTitleWindow)
    {
        // Registering it in NoTitleWindowList is what makes MouseInAnyNoTitleWindow see this
        // window.
        Super.InitNoTitleWindow(noTitleWindow);
        NoTitleWindowList.Add(noTitleWindow);
    }

    /// <summary>
    /// [mark] 限制子窗体的活动区域
    /// </summary>
    /// <param name="noTitleWindow"></param>
    protected void LimitNoTitleWindowRange(NoTitleWindow noTitleWindow)
    {
        // Gives the window the scene's map point from scene.GetMapPoint().
        noTitleWindow.MapPoint = scene.GetMapPoint();
    }

    /// <summary>
    /// 判断鼠标是否在容器中的无标题子窗体上移动
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public bool MouseInAnyNoTitleWindow(MouseEvent e)
    {
        // Follows the same visible-only hit-test as MouseInAnyChildWindow, over NoTitleWindowList.
        for (int i = 0; i < NoTitleWindowList.Count; i++)
        {
            if (!NoTitleWindowList[i].Visibility) continue;

			MousePosition MP = new MousePosition(e);
			Point p = MP.GetPosition(NoTitleWindowList[i]);
            if (NoTitleWindowList[i].GetBoundsRect().Contains(p))
            {
                if (Global.Data.GameCursorImageID < 100)
                {
                    Global.SetGlobalGameCursor();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 依次关闭NPC对话窗口
    /// </summary>
    /// <returns></returns>
    protected bool CancelNPCDialogWindows()
    {
        bool isClosed = false;
        // Each of the four NPC windows is checked on its own, so one call closes every open one,
        // not just the first. The result is true if any was closed.
        if (IsShowNPCDialogWindow())
        {
            isClosed = true;
            CloseNPCDialogWindow();
        }
        if (IsShowNPCLuaDialogWindow())
        {
            isClosed = true;
            CloseNPCLuaDialogWindow();
        }
        if (IsShowNPCNewTaskWindow())
        {
            isClosed = true;
            CloseNPCNewTaskWindow();
        }
        if (IsShowNPCDoingTaskWindow())
        {
            isClosed = true;
            CloseNPCDoingTaskWindow();
        }
        return isClosed;
    }

    protected void CloseNoBorderWindow(NoBorderWindow noBorderWindow)
    {
        // Removed from NoBorderWindowList before Super closes it on Root.
        Global.ArrayRemove(NoBorderWindowList, noBorderWindow);
        Super.CloseNoBorderWindow(Root, noBorderWindow);
    }

    protected void InitNoBorderWindow(NoBorderWindow noBorderWindow)
    {
        // Registering it in NoBorderWindowList is what makes MouseInAnyNoBorderWindow see this
        // window.
        Super.InitNoBorderWindow(noBorderWindow);
        NoBorderWindowList.Add(noBorderWindow);
    }


    /// <summary>
    /// 判断鼠标是否在无边框窗口容器中的任一无边框窗口上移动
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    protected bool MouseInAnyNoBorderWindow(MouseEvent e)
    {
        // Unlike the child and no-title checks, there is no Visibility test here, so every listed
        // window is hit-tested.
        for (int i = 0; i < NoBorderWindowList.Count; i++)
        {
			MousePosition MP = new MousePosition(e);
			Point p = MP.GetPosition(NoBorderWindowList[i]);
            if (NoBorderWindowList[i].GetBoundsRect().Contains(p))            
            {
                if (Global.Data.GameCursorImageID < 100)
                {
                    Global.SetGlobalGameCursor();
                }
                return true;
            }
        }
        return false;
    }

    protected void CloseBitmapWindow(GBitmapWindow bitmapWindow)
    {
        // Removed from BitmapWindowList before Super closes it on Root.
        Global.ArrayRemove(BitmapWindowList, bitmapWindow);
        Super.CloseBitmapWindow(Root, bitmapWindow);
    }

    protected void InitBitmapWindow(GBitmapWindow bitmapWindow)
    {
        // Registering it in BitmapWindowList is what makes MouseInAnyBitmapWindow see this window.
        Super.InitBitmapWindow(bitmapWindow);
        BitmapWindowList.Add(bitmapWindow);
    }

    /// <summary>
    /// 判断鼠标是否在位图窗口容器中的任一位图窗口上移动
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    protected bool MouseInAnyBitmapWindow(MouseEvent e)
    {
        // Every listed bitmap window is hit-tested, with no Visibility test, as in
        // MouseInAnyNoBorderWindow.
        for (int i = 0; i < BitmapWindowList.Count; i++)
        {
			MousePosition MP = new MousePosition(e);
			Point p = MP.GetPosition(BitmapWindowList[i]);
            if (BitmapWindowList[i].GetBoundsRect().Contains(p))
            {
                if (Global.Data.GameCursorImageID < 100)
                {
                    Global.SetGlobalGameCursor();
                }
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 0 shows the object face, 1 the monster face and 2 the boss face. Any other value, such as
    /// the 3 and -1 used below, hides all three.
    /// </summary>
    private void SetFaceVisiable(int type)
    {
        ObjectRoleFace.Visibility = (type == 0 );
        MonsterFace.Visibility = (type == 1);
        BossFace.Visibility = (type == 2);
    }

    /// <summary>
    /// 更新角色或怪物HP和MP值 显示ObjectRoleFace，根据HP和MP值来设定Angle属性
    /// </summary>
    /// <param name="e"></param>
    protected void ShowObjectRoleFace(SpriteNotifyEventArgs e)
    {
        if (null == ObjectRoleFace) return;

        // These fields are what NotifyLeaderRoleFace and NotifyRoleFace compare against later.
        ObjectFaceType = e.SpriteType;
        objectFaceID = e.RoleID;

        #region GSpriteTypes.Other
        if (ObjectFaceType == GSpriteTypes.Other)
        {
            // OtherFaceType is set before the lookup, so it stays Other even when the role is not
            // found.
            OtherFaceType = OtherFaceTypes.Other;
            RoleData otherData = null;
            if (Global.Data.OtherRoles.ContainsKey(objectFaceID))
            {
                SwitchMainUI(true);     //方便查看
                SetFaceVisiable(0);     //Object
                Global.Data.OtherRoles.TryGetValue(objectFaceID, out otherData);
                ObjectRoleFace.VSName = Global.FormatRoleName(otherData);
				ObjectRoleFace.ShowName = Global.FormatShowName(otherData);
                ObjectRoleFace.VLevel = Global.FormatRoleLevel(otherData);
                ObjectRoleFace.RoleID = otherData.RoleID;
                // isTeam and TeamMode are both driven by TeamID > 0.
                ObjectRoleFace.isTeam = (otherData.TeamID > 0 ? true : false);
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.Other;
                // The portrait path joins the original occupation ID and the sex. For example,
                // occupation 2 and sex 1 give "NetImages/Face/21_0.png".
                string CareerDes = StringUtil.substitute("NetImages/Face/{0}{1}_0.png", Global.CalcOriginalOccupationID(otherData.Occupation), otherData.RoleSex);                 
                ObjectRoleFace.RolePhotoUrl = CareerDes;
                ObjectRoleFace.Visibility = true;
                ObjectRoleFace.StallName = otherData.StallName;
                if (otherData.TeamID <= 0)
                {
                    ObjectRoleFace.TeamMode = false;
                }
                else
                {
                    ObjectRoleFace.TeamMode = true;
                }
            }
        }            
        #endregion    

        #region GSpriteTypes.FakeRole
        else if (ObjectFaceType == GSpriteTypes.FakeRole)
        {
            OtherFaceType = OtherFaceTypes.Other;
            FakeRoleData otherData = null;
            if (Global.Data.FakeRoles.ContainsKey(objectFaceID))
            {
                SwitchMainUI(true);     //方便查看
                SetFaceVisiable(0);     //Object
                Global.Data.FakeRoles.TryGetValue(objectFaceID, out otherData);
                ObjectRoleFace.VSName = Global.FormatRoleName(otherData.MyRoleDataMini);
				ObjectRoleFace.ShowName = Global.FormatShowName(otherData.MyRoleDataMini);
                ObjectRoleFace.VLevel = Global.FormatRoleLevel(otherData.MyRoleDataMini);
                ObjectRoleFace.RoleID = otherData.FakeRoleID;
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.FakeRole;
                string CareerDes = StringUtil.substitute("NetImages/Face/{0}{1}_0.png", Global.CalcOriginalOccupationID(otherData.MyRoleDataMini.Occupation), otherData.MyRoleDataMini.RoleSex);
                ObjectRoleFace.RolePhotoUrl = CareerDes;
                ObjectRoleFace.Visibility = true;
                if (otherData.MyRoleDataMini.TeamID <= 0)
                {
                    ObjectRoleFace.TeamMode = false;
                }
                else
                {
                    ObjectRoleFace.TeamMode = true;
                }
            }
        }
        #endregion

        #region GSpriteTypes.Monster
        else if (ObjectFaceType == GSpriteTypes.Monster)
        {
            MonsterData monsterFace = null;
            if (Global.Data.SystemMonsters.ContainsKey(objectFaceID))
            {
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.Monster;
                Global.Data.SystemMonsters.TryGetValue(objectFaceID, out monsterFace);
                SwitchMainUI(true);      //方便查看
                // For monsters the object face is hidden first; the monster, boss or gathering
                // face then takes over.
                if (ObjectRoleFace.Visibility) ObjectRoleFace.Visibility = false;
                if (monsterFace == null) return;
                // For this monster type, the gathering bar is only started when it is not already
                // visible, so selecting it again does not restart it. All faces are hidden and the
                // method returns before the config lookup.
                if (monsterFace.MonsterType == 1101)//采集类型
                {
                    if (caijiBar.Visibility == false)
                    {
                        caijiBar.Visibility = true;
                        caijiBar.StartCaiJi(monsterFace.MasterRoleID, (int)monsterFace.LifeV, CaijiTypes.ByLife, "正在采集...");
                    }
                    SetFaceVisiable(3);
                    OtherFaceType = OtherFaceTypes.CAIJI;
                    return;
                }
                MonsterVO monsterXmlNode = ConfigMonsters.GetMonsterXmlNodeByID(monsterFace.ExtensionID);
                int[] ArgType = monsterXmlNode.XueTiaoType;
                // XueTiaoType decides the panel. Any length other than 2, or a first value of 1,
                // gives the normal monster face. {2, n} gives the boss face. Any other pair, such
                // as {3, 1}, leaves OtherFaceType and the faces unchanged.
                if (ArgType.Length != 2 || ArgType[0] == 1)    //怪物
                {
                    OtherFaceType = OtherFaceTypes.Monster;
                    MonsterFace.RoleID = monsterFace.RoleID;
                    MonsterFace.VLevel = monsterFace.MonsterLevel.ToString();
                    MonsterFace.VSName = monsterFace.RoleName;
                    if (monsterFace.MaxLifeV > 0d)
                    {
                        MonsterFace.LifePercent = monsterFace.LifeV / monsterFace.MaxLifeV;
                    }
                    MonsterFace.Visibility = true;
                    SetFaceVisiable(1);
                }
                else if (ArgType[0] == 2)
                {
                    OtherFaceType = OtherFaceTypes.BOSS;
                    // A boss with MonsterLevel 0 or below shows no boss face.
                    if (monsterFace.MonsterLevel > 0)
                    {
                        SetFaceVisiable(2);
                        if (!BossFace.Visibility || BossFace.MonsterID != monsterFace.ExtensionID)
                        {
                            BossFace.RoleID = monsterFace.RoleID;
                            BossFace.VLevel = monsterFace.MonsterLevel.ToString();
                            BossFace.VSName = monsterFace.RoleName;
                            // Inside this branch the array always has two entries with the first
                            // equal to 2, so only ArgType[1] matters. {2, 3} passes 3 to
                            // SetLifeInfo; {2, 0} or {2, 1} pass 1.
                            if (ArgType.Length == 2
                                && ArgType[0] == 2
                                && ArgType[1] > 1)
                            {
                                BossFace.SetLifeInfo(monsterFace.MaxLifeV, ArgType[1], monsterFace.MonsterLevel);
                            }
                            else
                            {
                                BossFace.SetLifeInfo(monsterFace.MaxLifeV, 1, monsterFace.MonsterLevel);
                            }
                        }
                        // The boss's current life is pushed on every selection, even when the
                        // setup above is skipped.
                        BossFace.UpdateLife(monsterFace.LifeV);
                    }
                }
            }
        }
        #endregion

        #region GSpriteTypes.JunQi
        else if (ObjectFaceType == GSpriteTypes.JunQi)
        {
            JunQiData junQi = null;
            // Flags are looked up in JunQis and shown on the monster face.
            if (Global.Data.JunQis.TryGetValue(objectFaceID, out junQi))
            {
                ObjectRoleFace.ObjectFaceType = GSpriteTypes.JunQi;
                SwitchMainUI(true);      //方便查看
                if (ObjectRoleFace.Visibility) ObjectRoleFace.Visibility = false;
                MonsterFace.RoleID = junQi.JunQiID;
                MonsterFace.VLevel = junQi.JunQiLevel.ToString();
                MonsterFace.VSName = junQi.QiName;
                // The percent is only updated while CurrentLifeV is positive, using float
                // division. For example, 50 / 200 gives 0.25.
                if (junQi.CurrentLifeV > 0)
                {
                    MonsterFace.LifePercent = (float)junQi.CurrentLifeV / (float)junQi.LifeV;
                }
                SetFaceVisiable(1);
            }
        }
        #endregion
        else
        {
            // Reached only for sprite types without a branch above, and hides all three faces. A
            // known type whose data is missing does not come here.
            SetFaceVisiable(-1);
        }
    }

    #region /// I INIT FUN
    protected void InitRadarMap()
    {
        RadarMap = U3DUtils.NEW<GRadarMap>();
        RadarMap.Left = 0;
        RadarMap.Top = 0;
        RadarMap.ZIndex = 1;
        // Button IDs 0 to 7 each open one window or run one action. Any other ID does nothing.
        RadarMap.DPSelectedItem = (object s, DPSelectedItemEventArgs e) =>
        {
            if (e.ID == 0)   //邮件按钮点击
            {
                ShowEmailWindow(true);
            }
            else if (e.ID == 1)  //自动按钮点击
            {
                ShowAutoPlayWindow(false);
            }
            else if (e.ID == 2)   //世界地图按钮点击
            {
                ShowWorldNavigationWindow(false);
            }
            else if (e.ID == 3)   //异常处理按钮点击
            {
                ProcessExceptionEvent();
            }
            else if (e.ID == 4)
            {
                ShowActiveTaskWindow();
            }
            else if (e.ID == 5)  //陌陌按钮点击
            {
                GCDDebug.Log("Show momo window!");
                ShowMomoWindow(false);
            }
            else if (e.ID == 6)  //设置按钮点击
            {
                ShowSystemSettingWindow(0);
            }
            else if (e.ID == 7)  //快速击杀按钮点击
            {
                ProcessQuickFightEvent();
            }
        };
        Root.Children.Add(RadarMap);
        // The radar map is also published on Global.Data.GameRadarMap, then loaded for the role's
        // current map.
        Global.Data.GameRadarMap = RadarMap;
        LoadRadarMap();
    }

    protected void LoadRadarMap()
    {
        // The minimap image and map name come from the role's current MapCode, and both scaling
        // values are reset to 0.
        RadarMap.MiniMap.URL = StringUtil.substitute("NetImages/MiniMap/{0}.png", Global.GetMapPicCodeByCode(Global.Data.roleData.MapCode));
        RadarMap.MapName.text = StringUtil.substitute("{0}", Global.GetMapNameByCode(Global.Data.roleData.MapCode, false));
        RadarMap.ScalingX = 0;
        RadarMap.ScalingY = 0;
    }

    #endregion

    #region /// I WINDOW CTL FUN
    protected void CloseDingWeiWindow()
    {
        // Nothing happens while the window is null. Otherwise the part's child windows are cleaned
        // up and then the window is hidden, not removed.
        if (null != dingWeiWindow)
        {
            dingWeiPart.CleanUpChildWindows();
            dingWeiWindow.Visibility = false;
        }
    }
    #endregion
}
