using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// An NPC's dialog: its name, its text, and the tasks it offers as buttons (ID 1, IDType the
/// task); CloseBtn raises ID 0, MoBaiBtn (the worship statues) ID 2.
/// </summary>
public class NpcDialogPart : UserControl
{
    public int NPCID, ExtensionID;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Name");
        AddChild<UILabel>("Text");
        AddButton("CloseBtn", 0);
    }

    public void InitNPC(int npcID, int extensionID, string text)
    {
        NPCID = npcID;
        ExtensionID = extensionID;
        NPCInfoVO npc = ConfigNPCs.GetNPCVOByID(extensionID);
        transform.Find("Name").GetComponent<UILabel>().text = null == npc ? extensionID.ToString() : npc.Name;
        transform.Find("Text").GetComponent<UILabel>().text = text;
    }

    public void ShowMoBai()
    {
        AddButton("MoBaiBtn", 2);
    }

    public void RefreshData(NPCData npcData)
    {
        if (null == npcData.NewTaskIDs)
        {
            return;
        }
        foreach (int taskID in npcData.NewTaskIDs)
        {
            TaskVO task = ConfigTasks.GetTaskXmlNodeByID(taskID);
            if (null != task && null == transform.Find("Task" + taskID))
            {
                AddButton("Task" + taskID, 1, taskID).gameObject.AddComponent<UILabel>().text = task.Title;
            }
        }
    }
}
