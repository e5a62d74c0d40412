/*
 * Drives the guild window against a scripted server. The constructor puts the role in guild 1,
 * clicks the HUD's guild button, takes the detail request, answers it and the member-list request
 * with canned data, and pumps until the three member rows exist. Each test then clicks, types or
 * feeds server replies and checks outgoing command text, labels and the role's data. Names reads
 * the rows in hierarchy order, so tests can check the order shown.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The guild window of a role that leads guild 1, opened from the HUD's guild button.
/// </summary>
public class GuildTests : InGame
{
    public GuildTests()
    {
        Global.Data.roleData.Faction = 1;
        Click("FamilyBtn");
        NextOf(TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL);
        var detail = new BangHuiDetailData { BHID = 1, BHName = "Wolfpack", BZRoleID = 7, BZRoleName = "Hero", TotalNum = 3, BHBulletin = "Hunt at dusk." };
        detail.MgrItemList = new List<BangHuiMemberData> { new BangHuiMemberData { RoleID = 7, RoleName = "Hero", BHZhiwu = 1 } };
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL, Proto(detail));
        server.Reply(TCPGameServerCmds.CMD_SPR_GETBHMEMBERDATALIST, Proto(new List<BangHuiMemberData>
        {
            new BangHuiMemberData { RoleID = 8, RoleName = "Scout", Level = 3 },
            new BangHuiMemberData { RoleID = 7, RoleName = "Hero", BHZhiwu = 1, Level = 10, OnlineState = 1 },
            new BangHuiMemberData { RoleID = 9, RoleName = "Sage", BHZhiwu = 2, Level = 12 },
        }));
        // Replies are handled as the loop pumps, so waiting for three rows makes every test start
        // with the full list shown.
        Loopback.Pump(() => Names().Count == 3);
    }

    static List<string> Names()
    {
        return PlayZone.GlobalPlayZone.GetComponentsInChildren<Transform>().Where(t => t.name == "btnPersonImg")
            .Select(t => t.Find("Label").GetComponent<UILabel>().text).ToList();
    }

    void TypeNotice(string text)
    {
        Click("FamilyNewPart/btnShowEdit");
        TouchScreenKeyboard.Current.text = text;
        TouchScreenKeyboard.Current.done = true;
        Loopback.Pump(() => true);
    }

    [Fact]
    public void TheNoticeIsCheckedBeforeItIsSent()
    {
        // A 101-character notice gets the length hint; a notice with a word the client rejects
        // gets the other hint.
        TypeNotice(new string('a', 101));
        Assert.Equal(Global.GetLanguagesByName("FamilyNewPart_NSRDZMGGCGLE"), Hint());
        TypeNotice("damn them");
        Assert.Equal(Global.GetLanguagesByName("FamilyNewPart_ZMGGBNBHGJGDJZCH"), Hint());
        TypeNotice("Meet: at noon");
        // The sent text is leader 7, guild 1 and the notice with its colon dropped, since colons
        // separate the fields.
        Assert.Equal("7:1:Meet at noon", NextOf(TCPGameServerCmds.CMD_SPR_UPDATEBHBULLETIN).text);
        Assert.Equal("Meet at noon", Text("FamilyNewPart/lblNotice"));
    }

    [Fact]
    public void TheMembersAreRankedFirstAndTheOnlineFilterKeepsTheOnlineOnes()
    {
        // Hero (rank 1) and Sage (rank 2) come before Scout, who has no rank, though the reply
        // listed Scout first; only Hero has OnlineState 1.
        Assert.Equal(new[] { "Hero", "Sage", "Scout" }, Names());
        Click("FamilyMembersInfoPart/btnOnline");
        Assert.Equal(new[] { "Hero" }, Names());
    }

    [Fact]
    public void TheLeadersMemberMenuAppointsAndKicksAndTheRepliesUpdateTheRows()
    {
        Click("FamilyMembersInfoListItem");
        var items = InHud("GTxtMenuPart").GetComponentsInChildren<GTxtMenuItem>().Select(i => i.MenuItemID);
        // The leader's menu on a member row holds four items, ids 0 to 3.
        Assert.Equal(new[] { 0, 1, 2, 3 }, items);
        // Role 8 gets rank 3 and role 9 is removed, leaving Hero and Scout.
        server.Reply(TCPGameServerCmds.CMD_SPR_UPDATEBHMEMBERZHIWU, "0:1:8:3");
        server.Reply(TCPGameServerCmds.CMD_SPR_REMOVEBHMEMBER, "0:1:9");
        Loopback.Pump(() => Names().Count == 2);
        Assert.Equal(new[] { "Hero", "Scout" }, Names());
    }

    [Fact]
    public void TheQuitReplyClosesTheWindowAndLeavesTheGuild()
    {
        server.Reply(TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI, "0:1:7");
        Loopback.Pump(() => InHud("FamilyNewPart") == null);
        Assert.Equal(0, Global.Data.roleData.Faction);
    }
}
