/*
 * Drives the exchange shop, the festival window and the VIP panel through a running game. Each
 * test clicks a HUD icon, consumes the request the window sends, answers as the server would and
 * pumps frames until the widgets reflect the reply. Requests and replies are colon-separated text
 * or protobuf, and the asserted request texts begin with the role id 7 given by InGame. Rows and
 * Shown look only at objects active in the hierarchy, so hidden rows and buttons are not counted.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;
using Xunit;

/// <summary>
/// The exchange shop, the festival window and the VIP panel, opened from their HUD icons.
/// </summary>
public class JieRiTests : InGame
{
    public JieRiTests()
    {
        // The fifth common-use value, 300, is what the shop's value label shows before any
        // exchange.
        Global.Data.roleData.RoleCommonUseIntPamams = new List<int> { 0, 0, 0, 0, 300 };
        // VIP level 2 decides which daily VIP cells can be claimed in the VIP test.
        Global.Data.roleData.VIPLevel = 2;
        // User id 1001 makes the second entry of the top-up ranking the player's own row.
        GameInstance.Game.CurrentSession.UserID = "1001";
        // The HUD icons appear over several frames, so the tests wait for icon 9 before clicking.
        Loopback.Pump(() => InHud("RightUpIcons/RightUpIcon9") != null);
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive returns only components on active objects.
    /// </summary>
    static T[] Rows<T>() where T : UnityEngine.Component { return PlayZone.GlobalPlayZone.GetComponentsInChildren<T>(); }

    static bool Shown(UnityEngine.Component c) { return c.gameObject.activeInHierarchy; }

    void OpenShop(string used)
    {
        Click("RightUpIcons/RightUpIcon9");
        // NextOf discards any requests read before the match, so earlier traffic does not get in
        // the way.
        NextOf(TCPGameServerCmds.CMD_SPR_GET_BINDDIAMOND_EXCHANGEINFO);
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_BINDDIAMOND_EXCHANGEINFO, used);
        // Two offer rows mean the used-counts reply has been applied.
        Loopback.Pump(() => Rows<DuiHuanItem>().Length == 2);
    }

    void OpenFestival()
    {
        Click("RightUpIcons/RightUpIcon7");
        // The window sends the flash-sale query on opening; each test then replies for the part it
        // checks.
        NextOf(TCPGameServerCmds.CMD_SPR_GET_JIERIQIANGGOU);
    }

    [Fact]
    public void TheShopListsItsOffersGreysWhatCantBeHadAndExchanges()
    {
        OpenShop("1:1");
        Assert.Equal(new[] { "Potions", "Scrolls" }, Rows<GCDDuiHuanTypeItem>().Select(t => t.title.text));
        Assert.Equal("300", Text("GCDDuiHuanPart/valueText"));
        DuiHuanItem[] offers = Rows<DuiHuanItem>();
        // With the reply "1:1", offer 0 has one exchange left today, while offer 1 is disabled and
        // its goods icon greyed.
        Assert.Equal("Left today: 1", offers[0].xianzhiText.text);
        Assert.True(offers[0].duihuanBtn.isEnabled);
        Assert.False(offers[1].duihuanBtn.isEnabled);
        Assert.True(offers[1].SourceGoods.GoodImg.ToGrayBitmap);
        Press(Rows<DuiHuanItem>()[0].duihuanBtn);
        Assert.Equal("7:1", NextOf(TCPGameServerCmds.CMD_SPR_EXCHANGE_MOJING_QIFU).text);
        // The reply "0:1:200" brings the value from 300 down to 200 and offer 0 to zero left.
        server.Reply(TCPGameServerCmds.CMD_SPR_EXCHANGE_MOJING_QIFU, "0:1:200");
        Loopback.Pump(() => Text("GCDDuiHuanPart/valueText") == "200");
        Assert.Equal("Left today: 0", Rows<DuiHuanItem>()[0].xianzhiText.text);
    }

    [Fact]
    public void AnOfferUsedUpTodayOrAFullBagSendsNothingAndASecondReplyKeepsTheCategories()
    {
        // The reply "1:5" leaves offer 0 at zero, not below it. An empty reply then shows two
        // left, so the counts are rebuilt from each reply, and the category rows are not added a
        // second time.
        OpenShop("1:5");
        Assert.Equal("Left today: 0", Rows<DuiHuanItem>()[0].xianzhiText.text);
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_BINDDIAMOND_EXCHANGEINFO, "");
        Loopback.Pump(() => Rows<DuiHuanItem>().Length == 2 && Rows<DuiHuanItem>()[0].xianzhiText.text == "Left today: 2");
        Assert.Equal(2, Rows<GCDDuiHuanTypeItem>().Length);
        // With a bag of 100 goods, the press only shows the failure hint and no exchange request
        // is sent.
        Global.Data.roleData.GoodsDataList = Enumerable.Range(1, 100).Select(i => new GoodsData { Id = i, GoodsID = 1001, GCount = 1 }).ToList();
        Press(Rows<DuiHuanItem>()[0].duihuanBtn);
        Assert.Equal(Global.GetLanguagesByName("GCDDuiHuanPart_dhsb"), Hint());
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_EXCHANGE_MOJING_QIFU);
    }

    [Fact]
    public void TheGiftPackShowsItsDatesAndRewardsAndIsClaimedOnce()
    {
        OpenFestival();
        // The gift-pack reply "0" shows the claim button, the end time and three reward icons.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_JIERI_DALIBAO, "0");
        Loopback.Pump(() => InHud("libao/lingquBtn") != null);
        Assert.Contains("2099-12-31 23:59:59", Text("libao/lingquEndtime"));
        Assert.Equal(3, InHud("libao/goodlist").GetComponentsInChildren<GGoodIcon>().Length);
        Click("libao/lingquBtn");
        // Claiming sends "7:9:0"; the reply "0:9:0" removes the button and shows the claimed
        // sprite.
        Assert.Equal("7:9:0", NextOf(TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD, "0:9:0");
        Loopback.Pump(() => InHud("libao/lingquBtn") == null);
        Assert.NotNull(InHud("libao/SprYilingqu"));
    }

    [Fact]
    public void TheTopUpKingShowsTheRankingAndThePlayersRow()
    {
        OpenFestival();
        var ranks = new List<InputKingPaiHangData>
        {
            new InputKingPaiHangData { UserID = "1002", PaiHang = 1, MaxLevelRoleName = "Sage" },
            new InputKingPaiHangData { UserID = "1001", PaiHang = 2, MaxLevelRoleName = "Hero" },
        };
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_JIERI_CZKING, Proto(new JieriCZKingData { ListPaiHang = ranks }));
        // Two ranks give three rows, and the row with no rank reads Public_None. Only the player's
        // row, the second, has a claim button instead of the top-up one.
        Loopback.Pump(() => Rows<GCDJieripartChongzhiKingItem>().Length == 3);
        var rows = Rows<GCDJieripartChongzhiKingItem>();
        Assert.Contains("Sage", rows[0].labName.text);
        Assert.Contains(Global.GetLanguagesByName("Public_None"), rows[2].labName.text);
        Assert.True(Shown(rows[0].btnChongzhi) && Shown(rows[1].btnLingqu) && !Shown(rows[1].btnChongzhi));
        Press(rows[1].btnLingqu);
        Assert.Equal("7:16:2", NextOf(TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD, "0:16:2");
        Loopback.Pump(() => Shown(rows[1].StateSpriteGained));
        // A later query with State 1 rebuilds the rows, and the player's row still shows gained.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_JIERI_CZKING, Proto(new JieriCZKingData { ListPaiHang = ranks, State = 1 }));
        Loopback.Pump(() => Rows<GCDJieripartChongzhiKingItem>().Length == 3 && Shown(Rows<GCDJieripartChongzhiKingItem>()[1].StateSpriteGained));
    }

    [Fact]
    public void TheDailyTopUpRowsClaimWhatIsReachedAndOpenTheTopUpWindowElse()
    {
        OpenFestival();
        // With "200:", the first row is claimable, while the second still offers the top-up
        // button, which opens the top-up window found by name below.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERY_JIERI_MEIRICZ, "200:");
        Loopback.Pump(() => Shown(Rows<GCDJieriPartmeiriChongzhiItem>()[0].lingquBtn));
        var rows = Rows<GCDJieriPartmeiriChongzhiItem>();
        Assert.True(Shown(rows[1].btnChongZhi) && !Shown(rows[1].lingquBtn));
        Press(rows[0].lingquBtn);
        Assert.Equal("7:12:1", NextOf(TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD, "0:12:1");
        Loopback.Pump(() => Shown(rows[0].stateSpriteGained));
        Press(rows[1].btnChongZhi);
        Assert.NotNull(InHud("充值"));
    }

    [Fact]
    public void TheFlashSaleShowsWhatIsLeftAndBuys()
    {
        OpenFestival();
        // "1002:10:1" shows 10 on ServerNum. Buying sends "1:1002", and the reply "0:1002:9:0"
        // sets PeopleNum to 0 and disables the buy button.
        server.Reply(TCPGameServerCmds.CMD_SPR_GET_JIERIQIANGGOU, "1002:10:1");
        Loopback.Pump(() => Text("JieRiQiangGouItem/ServerNum") == "10");
        Click("JieRiQiangGouItem/btnBuyNow");
        Assert.Equal("1:1002", NextOf(TCPGameServerCmds.CMD_SPR_BUY_JIERIQIANGGOU).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_BUY_JIERIQIANGGOU, "0:1002:9:0");
        Loopback.Pump(() => Text("JieRiQiangGouItem/PeopleNum") == "0");
        Assert.False(Rows<JieRiQiangGouItem>()[0].btnBuyNow.isEnabled);
    }

    [Fact]
    public void TheVipCellsShowClaimOrClaimedByLevel()
    {
        Click("RightUpIcons/RightUpIcon8");
        NextOf(TCPGameServerCmds.CMD_SPR_QUERYVIPDAILY_DATALIST);
        // An empty reply leaves the vip_3 cell, above the role's level 2, showing its stat object
        // without a claim button, while cell 0 can be claimed.
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERYVIPDAILY_DATALIST, "");
        Loopback.Pump(() => Rows<GCDVipItem>().Length == 2 && !Shown(Rows<GCDVipItem>()[1].lingquBtn));
        var cells = Rows<GCDVipItem>();
        Assert.True(cells[1].stat.activeInHierarchy && Shown(cells[0].lingquBtn));
        Assert.Equal("vip_3", cells[1].vipLev.spriteName);
        Press(cells[0].lingquBtn);
        // After the reply "0:1001", cell 0 shows its stat object and hides its claim button.
        Assert.Equal("7:1001", NextOf(TCPGameServerCmds.CMD_SPR_FETCHVIPDAILYAWARD).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_FETCHVIPDAILYAWARD, "0:1001");
        Loopback.Pump(() => cells[0].stat.activeInHierarchy && !Shown(cells[0].lingquBtn));
    }
}
