/*
 * Shows a two-slot battle task panel. SetTaskIdAndState sends a task to the first or second slot
 * based on its ID's thousands part; any other ID shows the finish object and hides the grid. A
 * routed task re-shows the grid, clears or fills its slot depending on status, and asks the grid
 * to reposition.
 */
using UnityEngine;
using AldaRix.GameEngine.SilverLight;

public class Battle2Box : UserControl
{
    public UILabel m_LbBattleName;
    public UIGrid m_GridContainer;
   
    public Battle2TaskItem m_Task0;
    public Battle2TaskItem m_Task1;

    public GameObject m_GoFinish;
    protected override void InitializeComponent()
    {
        m_LbBattleName.text = AldaRix.GameEngine.Logic.Global.GetLanguagesByName("Battle2Box_wcxbz");
    }
    void Update()
    {
    }

    public void SetTaskIdAndState(int taskID, int status)
    {
        // Integer division picks the slot: 1005 / 1000 = 1 goes to m_Task0, 2003 goes to m_Task1,
        // and 999 (which gives 0) or 3001 goes to the finish branch.
        if (taskID / 1000 == 1)
        {
            SetTaskItemData(m_Task0, taskID, status);
        }
        else if (taskID / 1000 == 2)
        {
            SetTaskItemData(m_Task1, taskID, status);
        }
        else
        {
            m_GoFinish.SetActive(true);
            m_GridContainer.gameObject.SetActive(false);
        }
    }

    void CheckAllTaskCompleteState()
    {
    }
    void SetTaskItemData(Battle2TaskItem item, int tID, int status)
    {
        m_GoFinish.SetActive(false);
        m_GridContainer.gameObject.SetActive(true);
        // A status of -1 hides and resets the slot instead of filling it.
        if (status == -1)
        {
            item.Clear(tID);
        }
        else
        {
            item.SetData(tID, status);
        }

        m_GridContainer.repositionNow = true;
    }
}
