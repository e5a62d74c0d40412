using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// A task an NPC talks about: its title and counters. CloseBtn raises ID 0, CompleteBtn (shown
/// when the counters are reached) ID 1, GoBtn (walk to the task's NPC) ID 2.
/// </summary>
public class NPCTaskPart : UserControl
{
    public int TaskID;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Title");
        AddChild<UILabel>("Progress");
        AddButton("CloseBtn", 0);
        AddButton("CompleteBtn", 1);
        AddButton("GoBtn", 2);
    }

    public void InitTask(int taskID)
    {
        TaskID = taskID;
        TaskVO task = ConfigTasks.GetTaskXmlNodeByID(taskID);
        TaskData data = Global.GetTaskDataByID(taskID);
        transform.Find("Title").GetComponent<UILabel>().text = null == task ? taskID.ToString() : task.Title;
        transform.Find("Progress").GetComponent<UILabel>().text = null == task || null == data ? string.Empty : data.DoingTaskVal1 + "/" + task.TargetNum1;
        bool complete = null != task && null != data && AldaRix.GameFramework.Logic.Super.JugeTaskComplete(task, data.DoingTaskVal1, data.DoingTaskVal2);
        transform.Find("CompleteBtn").gameObject.SetActive(complete);
        transform.Find("GoBtn").gameObject.SetActive(!complete && null != task);
    }
}
