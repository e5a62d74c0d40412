using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// The task windows: the auto-fight settings, the activity tabs with the battle daily tasks, and the
/// daily-task claim.
/// </summary>
public partial class PlayZone
{
    private GChildWindow AutoPartWindow, ActiveTaskWindow, RiChangFellowWindow;
    private Battle2Box battle2Box;

    /// <summary>
    /// The auto-fight settings with the saved settings; Start or Close saves them and closes it.
    /// </summary>
    protected void ShowAutoPartWindow()
    {
        if (null != AutoPartWindow)
        {
            autoPart.SaveSettings();
            return;
        }
        Global.LoadAutoFightSettings();
        AutoPartWindow = U3DUtils.NEW<GChildWindow>();
        InitChildWindow(AutoPartWindow, Global.GetLanguagesByName("AutoPart_title"));
        Root.Children.Add(AutoPartWindow);
        autoPart = U3DUtils.NEW<AutoPartGuaJiSet>();
        AutoPartWindow.BodyPresenter.Children.Add(autoPart);
        autoPart.Container = Root;
        autoPart.Init();
        autoPart.InitPartSize(500, 400);
        autoPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            // Start raises it twice: after saving and after switching.
            if (null != AutoPartWindow)
            {
                CloseChildWindow(AutoPartWindow);
                AutoPartWindow = null;
            }
        };
        AutoPartWindow.ChildWindowClose = delegate(object s, System.EventArgs e)
        {
            autoPart.SaveSettings();
            return true;
        };
    }

    /// <summary>
    /// The activity tabs, with the battle daily tasks asked of the server; again, it closes.
    /// </summary>
    protected void ShowActiveTaskWindow()
    {
        if (null != ActiveTaskWindow)
        {
            CloseChildWindow(ActiveTaskWindow);
            ActiveTaskWindow = null;
            battle2Box = null;
            return;
        }
        ActiveTaskView view = U3DUtils.NEW<ActiveTaskView>();
        view.InitPartSize(700, 450);
        ActiveTaskWindow = AddChildWindow(view, ChildWindowModalType.None);
        battle2Box = U3DUtils.NEW<Battle2Box>();
        ActiveTaskWindow.BodyPresenter.Children.Add(battle2Box);
        GameInstance.Game.SpriteGetBattleTasks();
    }

    /// <summary>
    /// The battle daily tasks (taskID:status pairs) fill their slots.
    /// </summary>
    public void OnBattleTasks(string[] fields)
    {
        for (int i = 0; null != battle2Box && i + 1 < fields.Length; i += 2)
        {
            battle2Box.SetTaskIdAndState(int.Parse(fields[i]), int.Parse(fields[i + 1]));
        }
    }

    /// <summary>
    /// The claim of a daily task done: star and double choices, then completion.
    /// </summary>
    protected void ShowRiChangTaskFellowWindow(int npcID, int taskID, int extensionID, int mapCode, bool isNew)
    {
        if (null != RiChangFellowWindow)
        {
            CloseChildWindow(RiChangFellowWindow);
        }
        RiChangTaskFellowPart part = U3DUtils.NEW<RiChangTaskFellowPart>();
        part.InitPartSize(400, 300);
        GChildWindow window = RiChangFellowWindow = AddChildWindow(part, ChildWindowModalType.None);
        part.InitPartData(npcID, taskID, extensionID, mapCode, isNew);
        part.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            CloseChildWindow(window);
            if (RiChangFellowWindow == window)
            {
                RiChangFellowWindow = null;
            }
        };
    }

    /// <summary>
    /// A task done: it leaves the role's list, and a daily one counts for the day.
    /// </summary>
    public void OnTaskCompleted(int npcID, int taskID, int recNum)
    {
        TaskData task = Global.GetTaskDataByID(taskID);
        if (null != task)
        {
            Global.Data.roleData.TaskDataList.Remove(task);
        }
        DailyTaskData daily = Global.FindDailyTaskDataByTaskClass((int)TaskTypes.TASK_RICHANG);
        if (null == daily)
        {
            Global.Data.roleData.MyDailyTaskDataList = Global.Data.roleData.MyDailyTaskDataList ?? new List<DailyTaskData>();
            Global.Data.roleData.MyDailyTaskDataList.Add(daily = new DailyTaskData { TaskClass = (int)TaskTypes.TASK_RICHANG });
        }
        daily.RecNum = recNum;
    }
}
