/*
 * Opens the seven-day goals, the beta rewards, the combat-power guide and the wings preview from
 * their menu buttons, and checks the requests sent, the rows drawn from server replies and the
 * claims that follow. Rows takes one text from each component of a type under the global play
 * zone, and Goals uses it to read the goal rows' condition texts. OpenSevenDay makes day 2
 * current, opens the panel, checks the info request and answers it with a goal list. That list
 * holds 'id,state,progress' entries joined by ':'. The tests then wait on Loopback.Pump for the
 * rows before reading them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The seven-day goals, closed-beta rewards, combat-power guide and wings preview, opened from the
/// bottom menu (Config/SevenDayGoal: goals 1 and 2 of day 1 category 1, 3 of day 1 category 2, 4
/// of day 2 category 3).
/// </summary>
public class SevenDayTests : InGame
{
    static string[] Rows<T>(Func<T, string> text) where T : Component
    {
        return PlayZone.GlobalPlayZone.GetComponentsInChildren<T>().Select(text).ToArray();
    }

    static string[] Goals() { return Rows<SevenDayMubiaoItem>(i => i.mubiaotiaojianText.text); }

    void OpenSevenDay(string goals)
    {
        Global.Data.roleData.SevenDaysTargetCurrentDay = 2;
        Click("SevenDayBtn");
        Assert.Equal("7:1", NextOf(TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO, goals);
        Loopback.Pump(() => Goals().Length > 0);
    }

    [Fact]
    public void TheSevenDayPanelShowsTheServersProgressByDayAndCategory()
    {
        // Goal 2, with state 2 and progress 20, shows '(20/20)' ahead of goal 1, whose progress 0
        // shows as '(0/1)'. Goal 3's progress 4 shows as '(4/15)' under category 2.
        OpenSevenDay("1,0,0:2,2,20:3,0,4:4,1,1");
        // The claimable goal comes first.
        Assert.Equal(new[] { "Reach level 20(20/20)", "Log in on 1 day(0/1)" }, Goals());
        Click("type2Btn");
        Assert.Equal(new[] { "Reach level 15(4/15)" }, Goals());
        Click("ListTabBtn/Day2");
        // Day 2 holds only goal 4, which shows without a count.
        Assert.Equal(new[] { "Fight in the arena" }, Goals());
        Click("ListTabBtn/Day3");
        // Day 3 lies past the current day 2, so the list keeps the day 2 goal and the info box
        // shows the line asserted below.
        Assert.Equal(new[] { "Fight in the arena" }, Goals());
        Assert.Equal("天数未达到", Text("GameInfobox/Line"));
    }

    [Fact]
    public void AFinishedGoalIsClaimedAndAFullBagRefusesIt()
    {
        // Goals 1 and 2 are both claimable here and keep id order, so rows[1] is goal 2 and its
        // claim sends '7:2'.
        OpenSevenDay("1,2,1:2,2,20:3,0,4:4,0,0");
        var rows = PlayZone.GlobalPlayZone.GetComponentsInChildren<SevenDayMubiaoItem>();
        Press(rows[1].lingqubtn);
        Assert.Equal("7:2", NextOf(TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_AWARD).text);
        // The reply gives result 0 for goal 2. The row then shows its claimed mark and hides its
        // button, but it keeps its place.
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_AWARD, "0:2");
        Loopback.Pump(() => PlayZone.GlobalPlayZone.GetComponentsInChildren<SevenDayMubiaoItem>().Any(i => i.yilingqu.gameObject.activeSelf));
        var claimed = PlayZone.GlobalPlayZone.GetComponentsInChildren<SevenDayMubiaoItem>()[1];
        Assert.Equal("Reach level 20(20/20)", claimed.mubiaotiaojianText.text);
        Assert.False(claimed.lingqubtn.gameObject.activeSelf);

        // Filling every one of the BaoGuoGridNum bag slots makes the next claim stop at the client
        // with the bag-full hint, and no request goes out.
        Global.Data.roleData.GoodsDataList = Enumerable.Range(1, Global.BaoGuoGridNum).Select(i => new GoodsData { Id = i, GoodsID = 1001, GCount = 1 }).ToList();
        Press(PlayZone.GlobalPlayZone.GetComponentsInChildren<SevenDayMubiaoItem>()[0].lingqubtn);
        Assert.Equal(Global.GetLanguagesByName("Public_BagNotEnough"), Hint());
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_AWARD);
    }

    [Fact]
    public void ACategoryWithNoGoalsShowsNoneAndTheOthersStillShow()
    {
        // Day 2 has no category 2 goals in the config, so that list is empty.
        OpenSevenDay("1,0,0:2,0,10:3,0,4:4,0,0");
        Click("ListTabBtn/Day2");
        Click("type2Btn");
        Assert.Empty(Goals());
        Click("ListTabBtn/Day1");
        // Back on day 1, two goals show. That is the count for category 1, not the single goal of
        // category 2 that was chosen last.
        Loopback.Pump(() => Goals().Length == 2);
    }

    [Fact]
    public void TheBetaRewardsShowTheLoginAndLevelRewardsAndClaimThem()
    {
        Click("FengceBtn");
        // The beta panel asks for activities 52 and 53 in that order.
        Assert.Equal("7:52", NextOf(TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO).text);
        Assert.Equal("7:53", NextOf(TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO).text);
        // Activity 52 carries state 2 and goods 1001. Activity 53 carries state 0, condition 20
        // and goods 1002, and its claim button is disabled.
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO, "52:2:2026-12-01,2026-12-31:1001,5,0,0,0,0,0:2026-12-01:2026-12-31");
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO, "53:0:20:1002,5,0,0,0,0,0:2026-12-01:2026-12-31");
        Loopback.Pump(() => Text("FengceHaoLiPart/tiaojian2") == "20");
        // The login reward fills the first set, the level reward the second.
        Assert.Equal("2026-12-01", Text("FengceHaoLiPart/tiaojian1"));
        Assert.Equal("2026-12-31", Text("FengceHaoLiPart/tiaojian11"));
        Assert.Equal(new[] { "NetImages/GameRes/Images/Goods/1001.png", "NetImages/GameRes/Images/Goods/1002.png" }, Rows<GGoodIcon>(i => i.BodyURL.URL));
        Assert.False(InHud("FengceHaoLiPart/lingquBtn2").GetComponent<GButton>().isEnabled);

        Click("FengceHaoLiPart/lingquBtn1");
        // The claim of 52 sends its id and index 0. The reply 52:1 swaps the button for the
        // claimed state, while 53:0 only raises a hint and keeps button 2.
        Assert.Equal("7:52:0", NextOf(TCPGameServerCmds.CMD_SPR_GETACTIVITYAWARD).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_GETACTIVITYAWARD, "52:1");
        Loopback.Pump(() => InHud("FengceHaoLiPart/lingquState1") != null);
        Assert.Null(InHud("FengceHaoLiPart/lingquBtn1"));
        server.Reply(TCPGameServerCmds.CMD_SPR_GETACTIVITYAWARD, "53:0");
        Loopback.Pump(() => Hint() == Global.GetLanguagesByName("public_TJWDCBKLQ"));
        Assert.NotNull(InHud("FengceHaoLiPart/lingquBtn2"));
    }

    [Fact]
    public void TheCombatPowerGuideSortsTheRolesStatsAgainstTheStandardInItsThreeTabs()
    {
        Global.Data.roleData.SkillDataList = new System.Collections.Generic.List<SkillData> { new SkillData { SkillID = 100, SkillLevel = 1 } };
        Click("BianQiangBtn");
        NextOf(TCPGameServerCmds.CMD_SPR_QUERY_STARCONSTELLATION_INFO);
        // Star holes 6 of 8; the skills (level 1 of 1) are flawless; VIP 0 of 2; rebirth needs level 50.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_STARCONSTELLATION_INFO, "1,3:2,3");
        Loopback.Pump(() => Rows<TiShengZhanLiPartItem>(i => i.nameText.text).Length > 0);
        // Of the stats listed in the comment above, only the VIP level appears in the first tab.
        Assert.Equal(new[] { "VIP level" }, Rows<TiShengZhanLiPartItem>(i => i.nameText.text));
        var tabs = PlayZone.GlobalPlayZone.GetComponentsInChildren<BtnObjForBianQiang>();
        Press(tabs[1]);
        // 6 of 8 holes gives 6/8 = 0.75, shown as 75%.
        Assert.Equal(new[] { "Star holes 75%" }, Rows<TiShengZhanLiPartItem>(i => i.nameText.text + " " + i.percentText.text));
        Press(tabs[2]);
        Assert.Equal(new[] { "Skill level 100%" }, Rows<TiShengZhanLiPartItem>(i => i.nameText.text + " " + i.percentText.text));
        // The pressed tab takes the hover sprite.
        Assert.Equal("roleTab_hover", tabs[2].m_BtnItem.target.spriteName);
    }

    [Fact]
    public void TheWingsPreviewListsTheWingsAndShowsTheSelectedOne()
    {
        Global.Data.roleData.MyWingData = new WingData { WingID = 1, Using = 1 };
        Click("ChiBangBtn");
        Assert.Equal("Hero Angel Wings", Text("RoleShiZhuangPart/Modal3D/modelText"));
        var wings = PlayZone.GlobalPlayZone.GetComponentsInChildren<ShiZhuangItem>();
        Assert.Equal(10, wings.Length);
        Assert.Equal("Phoenix Wings", wings[9].nameText.text);
        // Selecting the ninth wing changes the model name and its select mark, but not the role's
        // WingID. The wear button then marks that item as taken.
        Press(wings[8]);
        Assert.Equal("Hero Dragon Wings", Text("RoleShiZhuangPart/Modal3D/modelText"));
        Assert.True(wings[8].SelectBak.activeSelf);
        Assert.Equal(1, Global.Data.roleData.MyWingData.WingID);
        Click("RoleShiZhuangPart/PeiDaiBtn");
        Assert.True(wings[8].TakeState.activeSelf);
    }

    [Fact]
    public void AServerListLackingAConfiguredGoalShowsNoneAndTheClientGoesOn()
    {
        Click("SevenDayBtn");
        NextOf(TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO);
        // Goal 9 has no entry in the config.
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO, "1,0,0:2,2,20:3,0,4:9,0,0");
        server.Reply(TCPGameServerCmds.CMD_SPR_EXPCHANGE, "7:2300:10:100");
        // Pump runs on a task with a 10 s limit, so a client stuck on the goal list fails the test
        // instead of blocking it. The experience change to 2300 at level 10 is expected to show
        // 50%.
        Assert.True(Task.Run(() => Loopback.Pump(() => Text("LeaderExperience/ProgressText") == "50%")).Wait(10000), "the client hangs on the goal list");
        Assert.Empty(Goals());
    }
}
