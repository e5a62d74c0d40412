/*
 * Checks the limited-time activity window's pages and the new-role gift box against server replies
 * played by InGame's Loopback, each test starting inside the entered game as role 7. Most tests go
 * through Tab, which opens the window from its HUD button, takes the wheel query that opening
 * sends, switches to a page, checks that page's query and answers it. Rows are then read or
 * clicked by HUD path or by their item components, a claim is matched with NextOf, and the test
 * pumps until the reply's change shows. NextOf takes requests off Received, so a later check that
 * a command is absent sees only what was sent after it.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The limited-time activity window from its HUD button (big wheel, single and cumulative top-up,
/// limited exchange, investment plan, growth fund) and the new-role gift box.
/// </summary>
public class XianShiTests : InGame
{
    /// <summary>
    /// Activity start and end dates put into the replies; the pages show the start with 00:00:00
    /// appended as its time.
    /// </summary>
    const string Start = "2026-12-01", End = "2026-12-31";

    /// <summary>
    /// Opening the window sends the wheel query first and NextOf takes it off, so the page's query
    /// is the next one matched. A null tab only opens the window; a reply needs a shown condition
    /// for the pump to wait on.
    /// </summary>
    void Tab(string tab, TCPGameServerCmds query, string sent, string reply, Func<bool> shown = null)
    {
        Click("XianShiBtn");
        NextOf(TCPGameServerCmds.CMD_SPR_QUERY_DAZHUANPAN);
        if (tab != null)
        {
            Click(tab);
            Assert.Equal(sent, NextOf(query).text);
        }
        if (reply != null)
        {
            server.Reply(query, reply);
            Loopback.Pump(shown);
        }
    }

    /// <summary>
    /// Buttons here stop taking clicks by having their BoxCollider disabled, so this reads whether
    /// the button is live.
    /// </summary>
    static bool Collider(string path) { return InHud(path).GetComponent<BoxCollider>().enabled; }

    [Fact]
    public void TheWheelShowsItsPoolDrawsSpinsAndSlidesTheWinnerIn()
    {
        // Money before the draw; the draw reply's last field, 700, replaces it, as checked after
        // the spin.
        Global.Data.roleData.UserMoney = 1000;
        Tab(null, 0, null, null);
        // The first field, 2, is the count of draws left shown below.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_DAZHUANPAN, "2:0:-:" + Start + ":" + End);
        Loopback.Pump(() => Text("DaZhuanPanPart/m_ResidueCountLab") == "Draws left: 2");
        Assert.Equal("10k", Text("m_ItemTurntableSP/Count0"));
        Assert.Equal(Vector3.one, InHud("m_MultiplyingPowerSP/Rate0").transform.localScale);
        Click("DaZhuanPanPart/m_LotteryBtn");
        // The draw request carries only the role ID, and the button stops taking clicks until the
        // spin ends.
        Assert.Equal("7", NextOf(TCPGameServerCmds.CMD_SPR_DAZHUANPAN_CHOUJIANG).text);
        Assert.False(Collider("DaZhuanPanPart/m_LotteryBtn"));
        server.Reply(TCPGameServerCmds.CMD_SPR_DAZHUANPAN_CHOUJIANG, "1:1:3:2:1:0:700");
        server.Reply(TCPGameServerCmds.CMD_SPR_DAZHUANPAN_WINNER, "Hero Gold x2");
        Loopback.Pump(() => Text("WinnerListPfb1/m_Info") == "Hero Gold x2");
        // Both wheels slow down to their slots; the button comes back when they stop.
        for (int i = 0; i < 3000 && !Collider("DaZhuanPanPart/m_LotteryBtn"); i++)
            EngineLoop.Frame(0.01f);
        // 3000 frames of 0.01 s give the wheels up to 30 s of game time; the loop ends sooner once
        // the button is live again.
        Assert.True(Collider("DaZhuanPanPart/m_LotteryBtn"));
        Assert.Equal("Draws left: 1", Text("DaZhuanPanPart/m_ResidueCountLab"));
        Assert.Equal(700, Global.Data.roleData.UserMoney);
        // More winners slide in one after another; past three rows the newest takes the last row.
        string[] winners = { "Sage Gems x1", "Scout Mount x1", "Hero Wings x1", "Sage Gold x5" };
        // Four winners sent at once are shown one after another in the first row, so each text is
        // waited for in order.
        foreach (string w in winners)
            server.Reply(TCPGameServerCmds.CMD_SPR_DAZHUANPAN_WINNER, w);
        foreach (string w in winners)
            Loopback.Pump(() => Text("WinnerListPfb1/m_Info") == w);
    }

    [Fact]
    public void TheWheelTakesNoClickBeforeItsInfoAndWithNoDrawsLeftOpensTheTopUp()
    {
        // The window is opened but the wheel query is not answered yet, so the click below finds
        // no info and sends no draw.
        Tab(null, 0, null, null);
        Click("DaZhuanPanPart/m_LotteryBtn");
        // Zero draws left and three done.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_DAZHUANPAN, "0:3:-:" + Start + ":" + End);
        Loopback.Pump(() => Text("DaZhuanPanPart/m_ResidueCountLab") == "Draws left: 0");
        // Three draws done stand in the tier of five.
        Assert.Equal("DaZhuanPan_Progress_Cao5", InHud("DaZhuanPanPart/m_ProgressTopSp").GetComponent<UISprite>().spriteName);
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_DAZHUANPAN_CHOUJIANG);
        // With no draws left the click closes the activity window and opens the top-up, found in
        // the HUD by its name.
        Click("DaZhuanPanPart/m_LotteryBtn");
        Assert.Null(InHud("XianShiHuoDongPart"));
        Assert.NotNull(InHud("充值"));
    }

    [Fact]
    public void TheSingleTopUpShowsProgressAndClaimsWhatIsReached()
    {
        // The query is the role ID, 58 (which the reply and the claim repeat) and 0; the reply
        // gives start, end, the amount topped up (200), then per-tier entries separated by |.
        Tab("DanBiTab", TCPGameServerCmds.CMD_SPR_XIANSHIHUODONGRENWU, "7:58:0", "58:" + Start + ":" + End + ":200:0,0|1,2", () => Text("DanBiPart/startTime") == Start + " 00:00:00");
        var rows = PlayZone.GlobalPlayZone.GetComponentsInChildren<HuangJinZhenPinItem>();
        // Row 1's goal of 500 is above the 200 topped up, so it shows the progress and a top-up
        // button.
        Assert.Equal("Topped up: [00ff00]200[-][00ff00]/[-][00ff00]500[-]", rows[1].tiaoJianlabel.text);
        Assert.Equal("Top up", rows[1].btnLingQu.Label.text);
        UICamera.Notify(rows[0].btnLingQu.gameObject, "OnClick", null);
        Assert.Equal("7:58:0", NextOf(TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG).text);
        // After this reply row 0 shows its claimed sprite and hides its button.
        server.Reply(TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG, "58:0:1");
        Loopback.Pump(() => rows[0].yiLingQuSprit.gameObject.activeInHierarchy);
        Assert.False(rows[0].btnLingQu.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ATierTheServerLeavesOutOffersTheTopUp()
    {
        // Only row 0's entry is sent; row 1 still shows its goal and the top-up button, as an
        // unreached tier does.
        Tab("DanBiTab", TCPGameServerCmds.CMD_SPR_XIANSHIHUODONGRENWU, "7:58:0", "58:" + Start + ":" + End + ":200:0,0", () => Text("DanBiPart/startTime") == Start + " 00:00:00");
        var rows = PlayZone.GlobalPlayZone.GetComponentsInChildren<HuangJinZhenPinItem>();
        Assert.Equal("Topped up: [00ff00]200[-][00ff00]/[-][00ff00]500[-]", rows[1].tiaoJianlabel.text);
        Assert.Equal("Top up", rows[1].btnLingQu.Label.text);
    }

    [Fact]
    public void TheCumulativeTopUpClaimsAReachedTierAndAnUnreachedOneOpensTheTopUp()
    {
        // After start, end and the total topped up (500), the tiers are split by ; and their
        // fields by #; the second field is the goal, 1000 for row 1 as shown below.
        Tab("LeiJiTab", TCPGameServerCmds.CMD_SPR_REXIAOFEI_LEIJICHONGZHI_INFO, "7:61", Start + ":" + End + ":500:0,2:1#100#8012,10,1,0,0,0,0#;2#1000#8013,20,1,0,0,0,0#", () => Text("LeiJiPart/startLable") == Start + " 00:00:00");
        var rows = PlayZone.GlobalPlayZone.GetComponentsInChildren<OverlayPayPartGiftItem>();
        Assert.Equal("Topped up: [00ff00]500[-][00ff00]/[-][00ff00]1000[-]", rows[1].m_TiaoJian.Text);
        UICamera.Notify(rows[0].m_BtnLingJiang.gameObject, "OnClick", null);
        // The claim names 61 and the tier's ID 1, the first field of its entry.
        Assert.Equal("7:61:1", NextOf(TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG, "61:1:1");
        Loopback.Pump(() => rows[0].m_LabButtonName.text == "Claimed");
        // 500 falls short of 1000, so row 1's button opens the top-up and closes the activity
        // window.
        UICamera.Notify(rows[1].m_BtnLingJiang.gameObject, "OnClick", null);
        Loopback.Pump(() => InHud("充值") != null);
        Assert.Null(InHud("XianShiHuoDongPart"));
    }

    [Fact]
    public void TheLimitedExchangeShowsWhatIsLeftAndBuys()
    {
        // PurNum 2 is shown as the count left.
        var data = new XianShiDuiHuanServerData { startTime = Start, endTime = End, GoodsList = new List<XianShiDuiHuanData> { new XianShiDuiHuanData { id = 1, PurNum = 2 } } };
        // The exchange info comes as protobuf, not text, so the page is opened without Tab; NextOf
        // below skips the wheel query the opening sends.
        Click("XianShiBtn");
        Click("DuiHuanTab");
        Assert.Equal("60", NextOf(TCPGameServerCmds.CMD_SPR_GET_XIANSHIDUIHUAN).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_XIANSHIDUIHUAN, Proto(data));
        Loopback.Pump(() => Text("JiYouDuiHuanItem/m_LblLeft") == "Left: 2");
        Click("JiYouDuiHuanItem/m_BtnLingJiang");
        // The reply brings the count left from 2 to 1.
        Assert.Equal("60:1", NextOf(TCPGameServerCmds.CMD_SPR_BUY_XIANSHIDUIHUAN).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_BUY_XIANSHIDUIHUAN, "0:1:1");
        Loopback.Pump(() => Text("JiYouDuiHuanItem/m_LblLeft") == "Left: 1");
    }

    [Fact]
    public void AnInvestmentDayIsClaimedAndShownTaken()
    {
        // The second row, whose last field is 0, gets no claim button; the wait is for its
        // cannot-get button to appear.
        Tab("TouZiTab", TCPGameServerCmds.CMD_SPR_QUERY_INVERSTMENT, "7", "1,1,100,1|1,2,200,0", () => InHud("InverstmentItem/m_CantGetBtn") != null);
        var rows = PlayZone.GlobalPlayZone.GetComponentsInChildren<InverstmentItem>();
        Assert.False(rows[1].m_GetAwardBtn.gameObject.activeInHierarchy);
        UICamera.Notify(rows[0].m_GetAwardBtn.gameObject, "OnClick", null);
        Assert.Equal("7:1:1", NextOf(TCPGameServerCmds.CMD_SPR_GET_INVERSTMENT_AWARD).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_INVERSTMENT_AWARD, "1:1:2");
        Loopback.Pump(() => rows[0].m_AlreadyGet.gameObject.activeInHierarchy);
    }

    [Fact]
    public void AGrowthFundRowIsClaimedAndShownTaken()
    {
        Tab("JiJinTab", TCPGameServerCmds.CMD_SPR_GPOPENACTIVE, "7", "1:1,1,10,2,100,0", () => InHud("DJJIJINGItemPfb/m_AwardLab") != null);
        // The row's 100 shows as bound diamonds in its award label.
        Assert.Equal("Bound diamonds x100", Text("DJJIJINGItemPfb/m_AwardLab"));
        Click("DJJIJINGItemPfb/m_BtnGetAward");
        Assert.Equal("1", NextOf(TCPGameServerCmds.CMD_SPR_GPADDTREASURE).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_GPADDTREASURE, "0:1");
        Loopback.Pump(() => InHud("DJJIJINGItemPfb/m_AlreadyGetSp") != null);
    }

    [Fact]
    public void TheNewRoleGiftIsClaimedWhenDueAndTheNextStepCountsDown()
    {
        // The gift box is on the HUD from entering the game and becomes claimable with no request
        // from the test.
        Loopback.Pump(() => Text("NewRoleGiftBox/Container/GTextBlockOutLine/Label") == "Click to claim");
        Click("NewRoleGiftBox/Container/GiftIcon");
        Assert.Equal("7:0", NextOf(TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT).text);
        Click("NewRoleGiftBox/Container/GiftIcon");
        // NextOf took the first request off Received, so any entry here would be a second send
        // while the first claim awaits its reply.
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT);
        // The reply's last field is the current local time; the next step then counts down from
        // five minutes, and 04:59 is allowed in case a second passes before the check.
        server.Reply(TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT, "0:1:" + Global.GetCorrectLocalTime());
        Loopback.Pump(() => Text("NewRoleGiftBox/Container/GTextBlockOutLine/Label") == "05:00" || Text("NewRoleGiftBox/Container/GTextBlockOutLine/Label") == "04:59");
        Click("NewRoleGiftBox/Container/GiftIcon");
        // A click during the countdown sends nothing.
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT);
    }
}
