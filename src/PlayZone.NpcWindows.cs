using System;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// The NPC windows that the NPC router opens, the HUD widgets and parts that the guide's steps
/// point into, and the small windows the map entry closes.
/// </summary>
public partial class PlayZone
{
    /// <summary>
    /// The HUD's widgets from its layout.
    /// </summary>
    public GameCtrlBarPart GameCtrlBar;
    public GameTaskBoxMiniPart GameTaskBoxMini;
    public GameTopIconBoxPart GameTopIconBox;
    public GameFubenBoxMiniPart GameFubenBoxMini;
    public UserControl BufferBoxMini;

    /// <summary>
    /// The auto-travel and auto-fight markers, made when first needed.
    /// </summary>
    protected CAnimation autoFindRoad, autoFightImg;

    protected NpcDialogPart NpcDialogPart;
    protected NpcSalePart NpcSalePart;
    protected ParcelPart parcelPart;
    protected ActivityPart _ActivityPart;
    protected ArenaPart m_ArenaPart;
    protected ZhuanShengPart zhuanShengPart;
    protected UserControl worldNavigationPart, muduiHuanPart, zhuanZhiPart, jingYanFuBenDetailPart, MingXiangAwardBar;

    protected GChildWindow RiChangTaskWindow, TaskWindow, ActivityWindow, ZhuanShengWindow, chuanSongShiWindow, ArenaResultWindow;

    /// <summary>
    /// The NPC whose Lua dialog is open.
    /// </summary>
    protected int NPCLuaDialogExtensionID = -1;

    /// <summary>
    /// The leave-safe-area guide shows once.
    /// </summary>
    protected bool FirstLeaveSafeArea = true;

    /// <summary>
    /// When the player last stopped touching the screen (U3DUtils.GetTimer); 0 while busy.
    /// </summary>
    protected double MouseLeaveTicks;
    protected GameObject NuZhanLogo;

    #region NPC windows

    /// <summary>
    /// A window for the NPC's dialog part: ID 0 closes it, ID 1 takes the task (IDType), ID 2
    /// worships.
    /// </summary>
    private GChildWindow ShowNpcDialog(int npcID, int extensionID, string text, EventHandler closed)
    {
        NpcDialogPart part = U3DUtils.NEW<NpcDialogPart>();
        part.InitPartSize(400, 300);
        GChildWindow window = AddChildWindow(part, ChildWindowModalType.None);
        part.InitNPC(npcID, extensionID, text);
        part.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (1 == e.ID)
            {
                GameInstance.Game.SpriteNewTask(npcID, e.IDType);
            }
            else if (2 == e.ID)
            {
                GameInstance.Game.SpriteAdmiredOperation(extensionID);
            }
            closed(this, EventArgs.Empty);
        };
        NpcDialogPart = part;
        return window;
    }

    protected void ShowNPCDialogWindow(int npcID, int extensionID, bool caching, int mapCode, int roleID)
    {
        CloseNPCDialogWindow();
        NPCDialogWindow = ShowNpcDialog(npcID, extensionID, string.Empty, (s, e) => CloseNPCDialogWindow());
    }

    /// <summary>
    /// The dialog of an NPC that has a Lua script; it names the script.
    /// </summary>
    protected void ShowNPCLuaDialogWindow(int npcID, int extensionID, bool caching)
    {
        CloseNPCLuaDialogWindow();
        NPCInfoVO npc = ConfigNPCs.GetNPCVOByID(extensionID);
        NPCLuaDialogWindow = ShowNpcDialog(npcID, extensionID, null == npc ? string.Empty : npc.LuaScriptFile, (s, e) => CloseNPCLuaDialogWindow());
        NPCLuaDialogExtensionID = extensionID;
    }

    protected bool IsShowNPCLuaDialogWindowEx(int extensionID)
    {
        return IsShowNPCLuaDialogWindow() && NPCLuaDialogExtensionID == extensionID;
    }

    /// <summary>
    /// The worship statue's dialog with its worship button.
    /// </summary>
    protected void ShowNPCMoBaiWindow(int npcID, int extensionID, bool caching, int mapCode)
    {
        CloseNPCDialogWindow();
        NPCDialogWindow = ShowNpcDialog(npcID, extensionID, string.Empty, (s, e) => CloseNPCDialogWindow());
        NpcDialogPart.ShowMoBai();
    }

    /// <summary>
    /// A window for a task at an NPC: ID 0 closes it, ID 1 hands the task in, ID 2 walks to the
    /// task's NPC.
    /// </summary>
    private GChildWindow ShowTaskWindow(GChildWindow window, int npcID, int taskID)
    {
        if (null != window)
        {
            CloseChildWindow(window);
        }
        NPCTaskPart part = U3DUtils.NEW<NPCTaskPart>();
        part.InitPartSize(400, 300);
        GChildWindow newWindow = AddChildWindow(part, ChildWindowModalType.None);
        part.InitTask(taskID);
        part.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            Server.Data.TaskData data = Global.GetTaskDataByID(taskID);
            if (1 == e.ID && null != data)
            {
                GameInstance.Game.SpriteCompleteTask(npcID, taskID, data.DbID, 0);
            }
            else if (2 == e.ID)
            {
                FindTask();
            }
            CloseChildWindow(newWindow);
        };
        return newWindow;
    }

    protected void ShowNPCDoingTaskWindow(int npcID, int taskID, int extensionID, bool caching, bool isNew, int roleID)
    {
        NPCDoingTaskWindow = ShowTaskWindow(NPCDoingTaskWindow, npcID, taskID);
    }

    /// <summary>
    /// The main task to go on with, after a talk.
    /// </summary>
    protected void ShowNewTaskWizard(int taskID)
    {
        NPCNewTaskWindow = ShowTaskWindow(NPCNewTaskWindow, -1, taskID);
    }

    protected void ShowRiChangTaskPart(int npcID, int taskID, int extensionID, int mapCode, bool isNew)
    {
        if (!isNew)
        {
            ShowRiChangTaskFellowWindow(npcID, taskID, extensionID, mapCode, isNew);
            return;
        }
        RiChangTaskWindow = ShowTaskWindow(RiChangTaskWindow, npcID, taskID);
    }

    protected void HideRiChangTaskPart()
    {
        if (null != RiChangTaskWindow)
        {
            RiChangTaskWindow.Visibility = false;
        }
    }

    protected void ShowTaskPart(int npcID, int taskID, int extensionID, int mapCode, bool isNew, int mode)
    {
        TaskWindow = ShowTaskWindow(TaskWindow, npcID, taskID);
    }

    /// <summary>
    /// The guide's plot of the occasion for the task; done is called when it ends. False when the
    /// task has none.
    /// </summary>
    protected bool TriggerTaskPlot(SystemHelpModes mode, int taskID, EventHandler done)
    {
        return SystemHelpMgr.ShowSystemHelp(mode, taskID, done);
    }

    /// <summary>
    /// The leader walks to the NPC on this map and talks to it.
    /// </summary>
    protected void ClickNPC(int extensionID)
    {
        GSprite npc = Global.FindSprite(Global.GetNPCName(extensionID));
        if (null != npc)
        {
            Global.Data.TargetNpcID = extensionID;
            scene.AutoFindRoad(Global.Data.roleData.MapCode, npc.Coordinate, 120, ExtActionTypes.EXTACTION_NPCTALK);
        }
    }

    /// <summary>
    /// The leader goes to the NPC of the main task it is doing.
    /// </summary>
    public void FindTask()
    {
        if (null == Global.Data.roleData.TaskDataList)
        {
            return;
        }
        foreach (Server.Data.TaskData data in Global.Data.roleData.TaskDataList)
        {
            TaskVO task = ConfigTasks.GetTaskXmlNodeByID(data.DoingTaskID);
            if (null != task && TaskClass.TASK_MAIN == task.TaskClass)
            {
                ClickNPC(task.DestNPC);
                return;
            }
        }
    }

    #endregion NPC windows

    #region HUD

    /// <summary>
    /// Shows or hides the HUD's widgets.
    /// </summary>
    protected void SetUIVisible(bool visible)
    {
        foreach (UserControl widget in new UserControl[] { GameCtrlBar, GameTaskBoxMini, GameTopIconBox, BufferBoxMini, GameChatBoxMini, RadarMap, LeaderRoleFace })
        {
            if (null != widget)
            {
                widget.Visibility = visible;
            }
        }
    }

    protected void ProcessAutoPlayEvent()
    {
        ShowAutoPlayWindow(false);
    }

    /// <summary>
    /// The activity window at the page.
    /// </summary>
    public void ShowActivityWindow(bool caching, int page)
    {
        if (null == ActivityWindow)
        {
            _ActivityPart = U3DUtils.NEW<ActivityPart>();
            _ActivityPart.InitPartSize(700, 450);
            ActivityWindow = AddChildWindow(_ActivityPart, ChildWindowModalType.BlackBak);
            _ActivityPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
                CloseChildWindow(ActivityWindow);
                ActivityWindow = null;
                _ActivityPart = null;
            };
        }
        ActivityWindow.Visibility = true;
        _ActivityPart.ShowPage(page);
    }

    /// <summary>
    /// The rebirth window at the page (-1 its first).
    /// </summary>
    public void ShowZhuanShengPart(int page)
    {
        if (null == ZhuanShengWindow)
        {
            zhuanShengPart = U3DUtils.NEW<ZhuanShengPart>();
            zhuanShengPart.InitPartSize(600, 400);
            ZhuanShengWindow = AddChildWindow(zhuanShengPart, ChildWindowModalType.BlackBak);
            zhuanShengPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
                CloseChildWindow(ZhuanShengWindow);
                ZhuanShengWindow = null;
                zhuanShengPart = null;
            };
        }
        zhuanShengPart.ShowPage(Math.Max(page, 0));
    }

    protected bool IsShowDingWeiWindow()
    {
        return null != dingWeiWindow && dingWeiWindow.Visibility;
    }

    protected bool IsShowchuanSongShiWindow()
    {
        return null != chuanSongShiWindow && chuanSongShiWindow.Visibility;
    }

    protected void ClosechuanSongShiWindow()
    {
        if (null != chuanSongShiWindow)
        {
            CloseChildWindow(chuanSongShiWindow);
            chuanSongShiWindow = null;
        }
    }

    protected void CloseArenaResultWindow()
    {
        if (null != ArenaResultWindow)
        {
            CloseChildWindow(ArenaResultWindow);
            ArenaResultWindow = null;
        }
    }

    protected void CloseMingXiangAwardBar()
    {
        if (null != MingXiangAwardBar)
        {
            MingXiangAwardBar.Visibility = false;
        }
    }

    #endregion HUD
}
