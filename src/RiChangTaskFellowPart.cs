/*
 * Shows a daily task's completion panel, where the player can pick auto star-raise and double
 * rewards before claiming. InitializeComponent wires the buttons and checkboxes, loads the gold
 * and diamond costs from system parameters, and starts a one-second countdown that claims at zero.
 * If the day's task count has reached its maximum, the countdown is cancelled instead.
 * InitPartData or RefreshTask loads the task, fills the star bar and rebuilds the award list.
 * Checkbox changes are saved to Global and rebuild the list, and claiming sends server requests
 * and then closes through closePanel.
 */
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using Server.Data;
using AldaRix.GameEngine.Network;
using System;
using System.Xml.XPath;
using System.Linq;




/// <summary>
/// 主要用于设置任务
/// </summary>
public class RiChangTaskFellowPart : UserControl
{
    /// <summary>
    /// closePanel notifies this listener with ID 0 when it is set, and leaves closing the panel to
    /// it.
    /// </summary>
    public AldaRix.GameFramework.Logic.DPSelectedItemEventHandler DPSelectedItem;

    public GCheckBox m_ChkAutoStar;
    public GCheckBox m_ChkAutoDouble;
    public GButton btnWait;
    public GButton btnReward;
    public GButton btnClose;
    public UILabel labelTime;
    public UILabel labelNeedMoney;
    public UILabel labelNeedZuanShi;
    public ListBox _AwardsList;
    public GImgProgressBar _StarLevel;

    /// <summary>
    /// Seconds left before checkCheckBoxSelect claims. It is set to -1 when the countdown is
    /// cancelled at the daily maximum.
    /// </summary>
    float timeLen = 10;


    private int TaskID = -1;
    /// <summary>
    /// Reset to -1 by each InitPartData call and filled from the task data by RefreshTaskDesc.
    /// </summary>
    private int DbID = -1;
    private int NpcID = -1;
    private int NPCExtensionID = -1;

    private int TaskStarInfosNeedJinBi;//升星消耗的金币
    private int CompleteEveryTaskNeedYuanBao;//双倍消耗的元宝
    

    TaskData taskData;

    public RiChangTaskFellowPart()
    {
    }

    /// <summary>
    /// 主要用于设置任务
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        btnClose.MouseLeftButtonUp = onClose;
        btnWait.MouseLeftButtonUp = onWait_Click;
        btnReward.MouseLeftButtonUp = onRewardConti_Click;
        m_ChkAutoStar.onStateChange = onAutoStarChange_Click;
        m_ChkAutoDouble.onStateChange = onAutoDoubleChange_Click;

        TaskStarInfosNeedJinBi = (int)Global.GetSystemParamIntByName("TaskStarInfosNeedJinBi");
        CompleteEveryTaskNeedYuanBao = (int)Global.GetSystemParamIntByName("DoubleExp");

        labelNeedMoney.text = string.Format(Global.GetLang(Global.GetLanguagesByName("RiChangTaskFellowPart_jinbi")), TaskStarInfosNeedJinBi);
        labelNeedZuanShi.text = CompleteEveryTaskNeedYuanBao.ToString();

        DailyTaskData dailyTask = Global.FindDailyTaskDataByTaskClass((int)TaskTypes.TASK_RICHANG);
        int maxTaskNum = Global.GetMaxDailyTaskNum((int)TaskTypes.TASK_RICHANG, dailyTask);
        int curTaskNum = 0;
        if (dailyTask == null) 
        {
            curTaskNum = 1;
        }
        else {
            curTaskNum = dailyTask.RecNum + 1;
        }

        int curTaskRec = Math.Min(curTaskNum, maxTaskNum);

        InvokeRepeating("checkCheckBoxSelect", 1f, 1f);

        m_ChkAutoStar.Check = Global.isRichangTaskAutoStar;
        m_ChkAutoDouble.Check = Global.isRichangTaskAutoDouble;

        if (curTaskRec == maxTaskNum)
        {
            labelTime.gameObject.SetActive(false);
            btnReward.Text = Global.GetLanguagesByName("Public_Receive2");
            CancelInvoke("checkCheckBoxSelect");
            timeLen = -1;
        }
        else {
            labelTime.gameObject.SetActive(true);
            btnReward.Text = Global.GetLanguagesByName("RiChangTaskFellowPart_linqubingjixu");
        }

	}

	/// <summary>
	/// Defers the claim by clearing the global auto-complete flag and closing without contacting
	/// the server.
	/// </summary>
	private void onWait_Click(object sender, EventArgs e)
	{
        Global.isAutoRichangTaskComplete = false;
        closePanel();
	}

    /// <summary>
    /// Sets the global auto-complete flag, then claims at once instead of waiting for the
    /// countdown.
    /// </summary>
    private void onRewardConti_Click(object sender, EventArgs e)
	{
        Global.isAutoRichangTaskComplete = true;
        submitToServer();
	}

    private void onAutoStarChange_Click(bool state)
    {
        Global.isRichangTaskAutoStar = state;
        if (state)
        {
            // With auto star-raise on, the bar shows full. Turning it off restores the task's own
            // star level.
            _StarLevel.Percent = 1f;
        } else {
            RefreshTaskDesc(taskData);
        }

        RefreshTaskAwardsData(taskData != null ? taskData.TaskAwards : null);
        
    }

    private void onAutoDoubleChange_Click(bool state)
    {
        Global.isRichangTaskAutoDouble = state;

        RefreshTaskAwardsData(taskData != null ? taskData.TaskAwards : null);
    }

    private void submitToServer()
    {
        // When that box is checked, the star-raise request is sent before the completion request.
        // Both use the current TaskID and DbID.
        if (m_ChkAutoStar.Check)
        {
            GameInstance.Game.SpriteRiChangTaskShuaXing(TaskID, DbID);
        }
        if (m_ChkAutoDouble.Check)
        {
            // The last argument is 2 when double reward is checked and 0 otherwise.
            GameInstance.Game.SpriteCompleteTask(NpcID, TaskID, DbID, 2);
        } else {
            GameInstance.Game.SpriteCompleteTask(NpcID, TaskID, DbID, 0);
        }

      
        closePanel();

    }


    /// <summary>
    /// InvokeRepeating calls this once a second. Starting from 10, the tenth tick brings timeLen to
    /// 0 and claims.
    /// </summary>
    private void checkCheckBoxSelect()
    {
        timeLen--;
        string sContent = UIHelper.FormatSecs1((long)timeLen, string.Empty);
        // An empty formatted time shows as 00 so the label keeps a number.
        if (sContent == string.Empty || sContent.Length < 1)
        {
            sContent = "00";
        }
        labelTime.text = sContent + Global.GetLanguagesByName("RiChangTaskFellowPart_zidonglinqu");
        if (timeLen == 0)
        {
            submitToServer();
        }
      

    }
    private void closePanel()
    {
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new AldaRix.GameFramework.Logic.DPSelectedItemEventArgs { ID = 0 });
        }
        else
        {
            // With no listener attached, the panel removes its own game object.
            GameObject.Destroy(this.gameObject);
        }
    }


    public void RefreshTaskDesc(TaskData taskData)
    {

        if (null == taskData)
            return;
        DbID = taskData.DbID;
        // The bar fill is the star level over five, so level 3 fills 0.6.
        _StarLevel.Percent = taskData.StarLevel / 5f;

    }

   

    /// <summary>
    /// Builds a new awards object from the taskData field each time, so toggling the checkboxes
    /// never compounds values. The list is cleared and refilled, and nothing happens when the task
    /// or its awards are null.
    /// </summary>
    void RefreshTaskAwardsData(TaskAwardsData taskAwardsData)
    {
        if (taskData != null && taskData.TaskAwards != null)
        {
            TaskAwardsData temTaskAwardsData = new TaskAwardsData();
            // Double reward multiplies each listed award by 2, so 500 experience becomes 1000.
            int doubleNum = Global.isRichangTaskAutoDouble ? 2 : 1;
            _AwardsList.ItemsSource.Clear();
            

            temTaskAwardsData.Experienceaward = taskData.TaskAwards.Experienceaward * doubleNum;
            temTaskAwardsData.YinLiangaward = taskData.TaskAwards.YinLiangaward * doubleNum;
            temTaskAwardsData.Moneyaward = taskData.TaskAwards.Moneyaward * doubleNum;
            temTaskAwardsData.XingHunaward = taskData.TaskAwards.XingHunaward * doubleNum;
            temTaskAwardsData.BindYuanBaoaward = taskData.TaskAwards.BindYuanBaoaward * doubleNum;

            //获取升星信息
            if(taskData != null)
            {
                TaskStarInfo starInfo = null;
                // Auto star-raise prices the awards at the diamond star level. Otherwise the
                // task's current star level is used.
                if (m_ChkAutoStar.Check)
                {
                    //钻石星
                    starInfo = Global.GetTaskStarInfo((int)TaskStarLevel.TASK_STAR_DIAMOND);
                }
                else
                {
                    starInfo = Global.GetTaskStarInfo(taskData.StarLevel);
                }

                if (null != starInfo)
                {
                    // Only experience and XingHun get the star factor. For example, 1000 doubled
                    // experience with an ExpModule of 1.5 becomes 3000.
                    temTaskAwardsData.Experienceaward = (long)(temTaskAwardsData.Experienceaward * starInfo.ExpModule);
                    temTaskAwardsData.XingHunaward = (int)(temTaskAwardsData.XingHunaward * starInfo.XingHunXiShu);
                }

            }

            UIHelper.AddAwardData(_AwardsList.ItemsSource, temTaskAwardsData, "CTextAwards2");

        }

    }

    /// <summary>
    /// 刷新任务
    /// </summary>
    public void RefreshTask(int taskID, bool newTask)
    {
        // Forwards to InitPartData with fixed NPC, extension and map values, passing taskID and
        // newTask through.
        InitPartData(1610612855, taskID, 119, 1, newTask);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitPartData(int npcID, int taskID, int npcExtensionID, int mapCode, bool newTask)
    {
        TaskID = taskID;
        NpcID = npcID;
        NPCExtensionID = npcExtensionID;

        // Cleared first so that an unknown task keeps no DbID from an earlier task.
        DbID = -1;
        taskData = Global.GetTaskDataByID(taskID);
        if (taskData == null)
        {
            return;
        }

        RefreshTaskDesc(taskData);
        RefreshTaskAwardsData(taskData.TaskAwards);
    }


    protected void onClose(object sender, EventArgs e)
    {
        Global.isAutoRichangTaskComplete = false;
        closePanel();
    }


}
