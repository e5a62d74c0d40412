/*
 * Opens the auto-fight settings, the activity window with its battle tasks, and the daily-task
 * claim reached through the daily NPC, and checks the settings, texts and commands that result.
 * Checked reads a HUD checkbox's state, and Awards reads the claim window's award texts.
 * TalkToDailyNpc gives the role task 500 with DbID 11 and a class 1 daily record with the given
 * RecNum. It places the Clerk only if he is not already there, taps him and waits for the claim
 * window.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The task windows: auto-fight settings from the radar map, the activity tabs with the battle
/// tasks, and the daily-task claim at the daily NPC.
/// </summary>
public class TasksTests : InGame
{
    static bool Checked(string path) { return InHud(path).GetComponent<GCheckBox>().Check; }

    [Fact]
    public void TheAutoFightWindowShowsTheSavedSettingsAndSendsThemOnClose()
    {
        // Flag 5 is 1 + 4, which checks white and blue. Adding purple sends 13, that is 5 + 8.
        Global.Data.roleData.AutoGetThingFlag = 5;
        Click("AutoBtn");
        Assert.Contains("50%", Text("AutoPartGuaJiSet/LifeLessThanX"));
        Assert.True(Checked("_Color_Bai") && Checked("_Color_Lan") && !Checked("_Color_Zi"));
        Click("AutoPartGuaJiSet/_PickSetting");
        Click("_Color_Zi");
        Click("AutoPartGuaJiSet/_Close");
        Assert.Equal("7:13", NextOf(TCPGameServerCmds.CMD_SPR_UPDATE_GETTHING_FLAG).text);
        // Closing also sends the drink settings: 50 for life, as shown, and 0 after it. The reply
        // 7:30:20 sets AutoLifeV to 30 and AutoMagicV to 20.
        Assert.Equal("7:50:0", NextOf(TCPGameServerCmds.CMD_SPR_MODAUTODRINK).text);
        Assert.Null(InHud("AutoPartGuaJiSet"));
        server.Reply(TCPGameServerCmds.CMD_SPR_MODAUTODRINK, "7:30:20");
        Loopback.Pump(() => Global.Data.roleData.AutoLifeV == 30);
        Assert.Equal(20, Global.Data.roleData.AutoMagicV);
    }

    [Fact]
    public void StartStartsAutoFightAndClosesTheWindowOnce()
    {
        Click("AutoBtn");
        Click("AutoPartGuaJiSet/_Start");
        Assert.True(Global.IsAutoFighting());
        Assert.Null(InHud("AutoPartGuaJiSet"));
        Click("AutoBtn");
        // Reopened while auto fight runs, the start button carries the AutoPart_dzgj text.
        Assert.Equal(Global.GetLanguagesByName("AutoPart_dzgj"), Text("_Start/Label"));
    }

    [Fact]
    public void TheBattleTasksListTheServersTasksAndPickTheNext()
    {
        Click("ActiveTaskBtn");
        Assert.Equal("7", NextOf(TCPGameServerCmds.CMD_SPR_GET_BATTLE_TASKS).text);
        // Task 1001 shows the claim text in m_Task0, with the flag task in m_Task1.
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_BATTLE_TASKS, "1001:3:2001:0");
        Loopback.Pump(() => Text("m_Task1/m_LbDes") == "Hold the flag (0/1)");
        Assert.Equal(Global.GetLanguagesByName("Battle2TaskItem_djlqjl"), Text("m_Task0/m_LbDes"));
        Click("m_Task0/m_LbDes");
        // The pick request names 1001. The reply brings task 1002, 'Second hunt', and no second
        // row.
        Assert.Equal("1001", NextOf(TCPGameServerCmds.CMD_SPR_PICK_NEXT_DAILY_TASK).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_PICK_NEXT_DAILY_TASK, "1002:1:2001:-1");
        Loopback.Pump(() => Text("m_Task0/m_LbTitle") == "Second hunt");
        // The side-1 monster in NGUI's colour code.
        Assert.Equal("Kill [00ff00]Boar[-] (1/5)", Text("m_Task0/m_LbDes"));
        Assert.Null(InHud("m_Task1"));
        Click("m_Task0/m_LbDes");
        // With task 1002 shown, clicking its description sends no further pick.
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_PICK_NEXT_DAILY_TASK);
    }

    [Fact]
    public void TheActivityTabsSwitch()
    {
        Click("ActiveTaskBtn");
        // The buttons run in reverse: the first shows the last entry, and it opens selected.
        var buttons = InHud("m_ListTabBtn").GetComponentsInChildren<BtnObj>();
        Assert.Equal(new[] { "Guild", "Battle", "Events", "Weekly", "Daily" }, buttons.Select(b => b.m_BtnItem.Text));
        Assert.Equal("Guild: 50 honour", Text("m_LbReward"));
        Click("m_ListTabBtn/BtnObj");
        // The click shows the Daily reward. The Daily button, buttons[4], takes the selected
        // sprite and the Guild button goes back to normal.
        Assert.Equal("Daily: 100 exp", Text("m_LbReward"));
        Assert.Equal("btn_left_selected", buttons[4].m_BtnItem.normalSprite);
        Assert.Equal("btn_left_normal", buttons[0].m_BtnItem.normalSprite);
        Assert.Equal(5, Global.m_TabListItem.Count);
    }

    void TalkToDailyNpc(int recNum)
    {
        Global.Data.roleData.TaskDataList = new List<TaskData> { new TaskData { DbID = 11, DoingTaskID = 500, StarLevel = 3, TaskAwards = new TaskAwardsData { Experienceaward = 1000, XingHunaward = 10 } } };
        Global.Data.roleData.MyDailyTaskDataList = new List<DailyTaskData> { new DailyTaskData { TaskClass = 1, RecNum = recNum } };
        // The Clerk (NPC 119) stands by the leader: a tap on him talks to him through the NPC router.
        if (scene.FindSprite(Global.GetNPCName(119)) == null)
            server.Reply(TCPGameServerCmds.CMD_SPR_NEWNPC, Proto(new NPCRole { RoleString = "<NPC ID=\"119\" SName=\"Clerk\"/>", PosX = 650, PosY = 550, MapCode = 1 }));
        Loopback.Pump(() => scene.FindSprite(Global.GetNPCName(119)) != null);
        Tap(6.5f, 0.5f, 5.5f);
        Loopback.Pump(() => InHud("RiChangTaskFellowPart") != null);
    }

    static List<string> Awards()
    {
        return InHud("_AwardsList").GetComponentsInChildren<TextBlock>().Select(t => t.text).ToList();
    }

    [Fact]
    public void TheDailyClaimSendsTheStarAndDoubleAsChosen()
    {
        TalkToDailyNpc(2);
        // At StarLevel 3 the awards read 1500 and 12 and the star bar 0.6. Ticking auto star and
        // auto double raises them to 4000 and 30.
        Assert.Equal(new[] { "Experience 1500", "Star soul 12" }, Awards());
        Assert.Equal(0.6f, InHud("_StarLevel").GetComponent<GImgProgressBar>().Percent, 3);
        Click("m_ChkAutoStar");
        Click("m_ChkAutoDouble");
        Assert.Equal(new[] { "Experience 4000", "Star soul 30" }, Awards());
        Click("btnReward");
        Assert.Equal("7:500:11", NextOf(TCPGameServerCmds.CMD_SPR_RICHANGTASKSHUAXING).text);
        // 1610612855 is 0x60000000 + 119, the Clerk's id in the same form as NPC 3's state update
        // in the scene tests. With both checks on, the claim sends task 500, DbID 11 and a last
        // field of 2, after the star refresh for the same task.
        Assert.Equal("7:1610612855:500:11:2", NextOf(TCPGameServerCmds.CMD_SPR_COMPLETE_TASK).text);
        Assert.Null(InHud("RiChangTaskFellowPart"));
        // The completion reply with 3 removes the task and sets the class 1 record's RecNum to 3.
        server.Reply(TCPGameServerCmds.CMD_SPR_COMPLETE_TASK, "7:1610612855:500:3");
        Loopback.Pump(() => Global.Data.roleData.TaskDataList.Count == 0);
        Assert.Equal(3, Global.FindDailyTaskDataByTaskClass(1).RecNum);
    }

    [Fact]
    public void TheDailyClaimCountsDownAndClaimsOnceButNotOnTheLastTask()
    {
        // Both choices are cleared first, so this claim runs with both off whatever was ticked
        // before.
        Global.isRichangTaskAutoStar = Global.isRichangTaskAutoDouble = false;
        TalkToDailyNpc(2);
        Assert.Equal(Global.GetLanguagesByName("RiChangTaskFellowPart_linqubingjixu"), Text("btnReward/Label"));
        // Ten one-second frames run out the countdown. It claims with a last field of 0 and closes
        // the window, and nothing else is sent.
        for (int i = 0; i < 10; i++) EngineLoop.Frame(1f);
        Assert.Equal("7:1610612855:500:11:0", NextOf(TCPGameServerCmds.CMD_SPR_COMPLETE_TASK).text);
        Loopback.Pump(() => true);
        Assert.Null(InHud("RiChangTaskFellowPart"));
        Assert.Empty(server.Received);

        // With RecNum 9 the button reads Public_Receive2 and no timer shows. Twelve seconds then
        // pass with the window still open and nothing sent.
        TalkToDailyNpc(9);
        Assert.Equal(Global.GetLanguagesByName("Public_Receive2"), Text("btnReward/Label"));
        Assert.Null(InHud("labelTime"));
        for (int i = 0; i < 12; i++) EngineLoop.Frame(1f);
        Loopback.Pump(() => true);
        Assert.NotNull(InHud("RiChangTaskFellowPart"));
        Assert.Empty(server.Received);
    }
}
