using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The HUD's task list: a line per task the role is doing, its title and first counter.
/// </summary>
public class GameTaskBoxMiniPart : UserControl
{
    /// <summary>
    /// Shows the task's line again (all lines with all).
    /// </summary>
    public void RefreshTasks(int taskID, int dbID, bool all)
    {
        if (null == Global.Data.roleData.TaskDataList)
        {
            return;
        }
        foreach (TaskData data in Global.Data.roleData.TaskDataList)
        {
            if (!all && data.DoingTaskID != taskID)
            {
                continue;
            }
            TaskVO task = ConfigTasks.GetTaskXmlNodeByID(data.DoingTaskID);
            Transform old = transform.Find("Task" + data.DoingTaskID);
            UILabel line = null == old ? AddChild<UILabel>("Task" + data.DoingTaskID) : old.GetComponent<UILabel>();
            line.text = null == task ? data.DoingTaskID.ToString() : task.Title + " " + data.DoingTaskVal1 + "/" + task.TargetNum1;
        }
    }
}
