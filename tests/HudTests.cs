/*
 * Checks the in-game HUD against a scripted server. Each test feeds replies with server.Reply and
 * lets the engine loop run with Loopback.Pump until a condition holds. It acts by clicking parts,
 * tapping the world or moving the joystick, and asserts on labels, open windows and the command
 * text the client sent. Command texts are colon-separated fields, and each request checked here
 * begins with 7, the leader's role id.
 */
using System.Linq;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameFramework.Story;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The HUD (PlayZone) that the game entry makes over the scene.
/// </summary>
public class HudTests : InGame
{
    [Fact]
    public void TheHudShowsTheLeadersLifeAndExperienceAndFollowsTheServer()
    {
        // The leader begins at full life, 200 of 200, and the magic text reads 10 of 100.
        Assert.Equal("200/200", Text("LeaderRoleFace/LifeText"));
        Assert.Equal("10/100", Text("LeaderRoleFace/MagicText"));
        server.Reply(TCPGameServerCmds.CMD_SPR_EXPCHANGE, "7:2300:10:100");
        Loopback.Pump(() => Text("LeaderExperience/ProgressText") == "50%");
        // Role 501 hits role 7; the fifth field, 150, is the life left, shown over the maximum of
        // 200.
        server.Reply(TCPGameServerCmds.CMD_SPR_INJURE, "501:7:0:50:150:1:0:0");
        Loopback.Pump(() => Text("LeaderRoleFace/LifeText") == "150/200");
    }

    [Fact]
    public void AnOtherRolesPortraitAsksItsAttributesTradeTeamAndOpensTheChat()
    {
        server.Reply(TCPGameServerCmds.CMD_OTHER_ROLE, Proto(new RoleData { RoleID = 9, RoleName = "Sage", Level = 12, MapCode = 1, PosX = 750, PosY = 550, LifeV = 10, MaxLifeV = 10 }));
        Loopback.Pump(() => scene.FindSprite("Role_9") != null);
        // The role stands at map 750,550 and the tap hits world 7.5, 5.5, one hundredth of the map
        // coordinates.
        Tap(7.5f, 0.5f, 5.5f);
        Loopback.Pump(() => InHud("ObjectRoleFacePart") != null);
        Assert.Equal("Sage", Text("ObjectRoleFacePart/Name"));
        Assert.Equal("12级", Text("ObjectRoleFacePart/Level"));
        Click("ObjectRoleFacePart/AttribBtn");
        Assert.Equal("7:9", NextOf(TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB).text);
        Click("ObjectRoleFacePart/ExchangeBtn");
        // The exchange request names the other role 9 with fields 1 and -1; the team invite sends
        // two team commands in a row, checked in order.
        Assert.Equal("7:9:1:-1", NextOf(TCPGameServerCmds.CMD_SPR_GOODSEXCHANGE).text);
        Click("ObjectRoleFacePart/InviteTeamBtn");
        Assert.Equal("7:1:0:0", NextOf(TCPGameServerCmds.CMD_SPR_TEAM).text);
        Assert.Equal("7:3:9:0", NextOf(TCPGameServerCmds.CMD_SPR_TEAM).text);
        Click("ObjectRoleFacePart/ChatBtn");
        Assert.Equal("/Sage ", InHud("ChatBox/ChatTextBox").GetComponent<UIInput>().text);
    }

    [Fact]
    public void AMonstersPortraitShowsItsLifeFallingAndAnEmptyTapHidesIt()
    {
        server.Reply(TCPGameServerCmds.CMD_SYSTEM_MONSTER, Proto(new MonsterData { RoleID = 501, RoleName = "Wolf", ExtensionID = 501, MonsterLevel = 5, PosX = 750, PosY = 550, LifeV = 100, MaxLifeV = 100 }));
        Loopback.Pump(() => scene.FindSprite("Role_501") != null);
        Tap(7.5f, 0.5f, 5.5f);
        Loopback.Pump(() => InHud("MonsterFacePart") != null);
        Assert.Equal("Wolf", Text("MonsterFacePart/Name"));
        // Monster 501 drops to 60 of its 100 life, shown as 60%.
        server.Reply(TCPGameServerCmds.CMD_SPR_INJURE, "7:501:0:40:60:10:0:0");
        Loopback.Pump(() => Text("MonsterFacePart/Life") == "60%");
        // World point 3, 3 holds no sprite, so the tap hides the portrait.
        Tap(3f, 0f, 3f);
        Loopback.Pump(() => InHud("MonsterFacePart") == null);
    }

    [Fact]
    public void ATeamInviteShowsARequestWhoseAnswerGoesBackAndTheTeamIsShown()
    {
        // A team invite from role 9 (Sage) shows a request row named Role9.
        server.Reply(TCPGameServerCmds.CMD_SPR_TEAM, "4:9:Sage");
        Loopback.Pump(() => InHud("Role9/Accept") != null);
        Click("Role9/Accept");
        Assert.Equal("7:7:9:0", NextOf(TCPGameServerCmds.CMD_SPR_TEAM).text);
        var team = new TeamData { TeamID = 1, LeaderRoleID = 9 };
        team.TeamRoles.Add(new TeamMemberData { RoleID = 9, RoleName = "Sage" });
        team.TeamRoles.Add(new TeamMemberData { RoleID = 7, RoleName = "Hero" });
        server.Reply(TCPGameServerCmds.CMD_SPR_TEAMDATA, Proto(team));
        Loopback.Pump(() => Text("GameTeamGroupBox/MemberNum") == "2");
    }

    [Fact]
    public void WindowsOpenOverOneAnotherAndTheBackKeyClosesTheTopMost()
    {
        Click("GIcon");
        Assert.NotNull(InHud("BaoDianPart"));
        PlayZone.GlobalPlayZone.ShowGonggaoWindow("Servers restart at noon.");
        Loopback.Pump(() => InHud("GonggaoPart/Notice") != null);
        Assert.Equal("Servers restart at noon.", Text("GonggaoPart/Notice"));
        // Escape closes only the notice opened last; the window under it stays.
        Input.PressKey(KeyCode.Escape);
        Loopback.Pump(() => InHud("GonggaoPart") == null);
        Assert.NotNull(InHud("BaoDianPart"));
        Click("BaoDianPart/CloseButton");
        Loopback.Pump(() => InHud("BaoDianPart") == null);
    }

    [Fact]
    public void TheCharacterSheetShowsTheRoleAndItsCloseButtonClosesIt()
    {
        PlayZone.GlobalPlayZone.ShowGamePayerRoleWindow(GamePayerRolePart_PartID.GamePayerRolePart_XingHun);
        Loopback.Pump(() => InHud("GamePayerRolePart/RoleName") != null);
        Assert.Equal("Hero", Text("GamePayerRolePart/RoleName"));
        Click("GamePayerRolePart/Close");
        Loopback.Pump(() => InHud("GamePayerRolePart/RoleName") == null);
    }

    [Fact]
    public void AnNpcInTalkingRangeOpensTheNpcDialogThroughTheRouter()
    {
        server.Reply(TCPGameServerCmds.CMD_SPR_NEWNPC, Proto(new NPCRole { RoleString = "<NPC ID=\"1\" SName=\"Elder\"/>", PosX = 750, PosY = 550, MapCode = 1 }));
        Loopback.Pump(() => scene.FindSprite(Global.GetNPCName(1)) != null);
        Tap(7.5f, 0.5f, 5.5f);
        Loopback.Pump(() => InHud("NpcDialogPart/Name") != null);
        Assert.Equal("Elder", Text("NpcDialogPart/Name"));
    }

    [Fact]
    public void TheActivityIconsFollowTheirRulesAndOpenTheirWindows()
    {
        Loopback.Pump(() => InHud("RightUpIcons/RightUpIcon6") != null);
        Click("RightUpIcons/RightUpIcon6");
        Assert.NotNull(InHud("ChongzhiFanliPart"));
        // The switch folds the activity icons away, so the icon leaves the HUD.
        Click("SwitchControl/Switch");
        Assert.Null(InHud("RightUpIcons/RightUpIcon6"));
    }

    [Fact]
    public void AGuideStepPlaysOnItsTargetPart()
    {
        PlayZone.GlobalPlayZone.DoAction(1000, 1);
        Assert.Equal("HelpAnim1", InHud("LeaderRoleFace/HelpAnim").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TheServersAnswersOpenTheOtherRolesAttributesAndFollowUpALookupByName()
    {
        // Role 9's attributes open a window whose labels carry its name; a name lookup answering
        // with id 9 then sends an attribute request for that role.
        server.Reply(TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB, "9:Sage:12:0:1:Wolfpack:80:100");
        Loopback.Pump(() => InHud("OtherAttributePart") != null);
        Assert.Contains(InHud("OtherAttributePart").GetComponentsInChildren<UILabel>(), l => l.text.Contains("Sage"));
        server.Reply(TCPGameServerCmds.CMD_SPR_QUERYIDBYNAME, "9:Sage:0");
        Assert.Equal("7:9", NextOf(TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB).text);
    }

    [Fact]
    public void LeavingTheSafeRegionShowsTheAutoFightMarkAndAutoFightShowsItsMarker()
    {
        // Map point 150,150 lies in the safe region, where the auto-fight mark stays hidden;
        // 550,550 lies outside, where it shows.
        server.Reply(TCPGameServerCmds.CMD_SPR_REALIVE, "7:150:150:0");
        Loopback.Pump(() => scene.InSafeRegion() && InHud("GameChatBoxMini/GuajiIcon") == null);
        server.Reply(TCPGameServerCmds.CMD_SPR_REALIVE, "7:550:550:0");
        Loopback.Pump(() => !scene.InSafeRegion() && InHud("GameChatBoxMini/GuajiIcon") != null);
        scene.StartAutoFight(-1);
        Loopback.Pump(() => InHud("AutoFightDeco") != null);
    }

    [Fact]
    public void ANewGuildIsMadeFromTheGuildButtonAndItsWindowFollows()
    {
        Click("FamilyBtn");
        InHud("CreatFamilyPart/NameInput").GetComponent<UIInput>().text = "Wolves";
        Click("CreatFamilyPart/CreateBtn");
        // The create request ends in an empty field after the name; the server's reply with guild
        // 5 then sets the role's guild and asks for its detail.
        Assert.Equal("7:Wolves:", NextOf(TCPGameServerCmds.CMD_SPR_CREATEBANGHUI).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_CREATEBANGHUI, "0:5:Wolves");
        Assert.Equal("7:5", NextOf(TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL).text);
        Assert.Equal(5, Global.Data.roleData.Faction);
    }

    [Fact]
    public void TheOtherRolesMenuAddsAFriendAndTheAnswerKeepsIt()
    {
        server.Reply(TCPGameServerCmds.CMD_OTHER_ROLE, Proto(new RoleData { RoleID = 9, RoleName = "Sage", Level = 12, MapCode = 1, PosX = 750, PosY = 550, LifeV = 10, MaxLifeV = 10 }));
        Loopback.Pump(() => scene.FindSprite("Role_9") != null);
        Tap(7.5f, 0.5f, 5.5f);
        Loopback.Pump(() => InHud("ObjectRoleFacePart/Photo") != null);
        Click("ObjectRoleFacePart/Photo");
        // Menu item 6 adds a friend; the request carries -1 in place of an id, then the name Sage.
        Click("GMenuPart/MenuItem6");
        Assert.Equal("7:-1:Sage:0", NextOf(TCPGameServerCmds.CMD_SPR_ADD_FRIEND).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_ADD_FRIEND, Proto(new FriendData { DbID = 3, OtherRoleName = "Sage" }));
        Loopback.Pump(() => Global.Data.roleData.FriendDataList?.Count == 1);
    }

    [Fact]
    public void TheHudsJoystickWalksTheLeaderTillTheWallStopsWhenLetGoAndHidesInAStory()
    {
        GSprite leader = scene.GetLeader();
        // Held up (map +Y): the wall on row 10 stops the leader in row 9.
        Global.Joystick.position = new Vector2(0, 1);
        Loopback.Pump(() => leader.Coordinate == new Point(550, 950));
        // Thirty frames of 0.02 s, 0.6 s of holding up, leave the leader on the same cell.
        for (int i = 0; i < 30; i++) EngineLoop.Frame(0.02f);
        Assert.Equal(new Point(550, 950), leader.Coordinate);
        // The fifth and sixth fields of the last move sent carry the stop point.
        Assert.Equal(new[] { "550", "950" }, server.Received.Last(r => r.cmd == TCPGameServerCmds.CMD_SPR_MOVE2).text.Split(':').Skip(4).Take(2));

        Global.Joystick.position = new Vector2(1, 0);
        Loopback.Pump(() => leader.Coordinate.X > 550);
        Global.Joystick.position = Vector2.zero;
        Loopback.Pump(() => leader.Action == GActions.Stand);
        Point stopped = leader.Coordinate;
        for (int i = 0; i < 30; i++) EngineLoop.Frame(0.02f);
        Assert.Equal(stopped, leader.Coordinate);

        // Story 2 hides the joystick while it plays and shows it again when it ends.
        server.Reply(TCPGameServerCmds.CMD_SPR_PLAYSTORY, "2");
        Loopback.Pump(() => StoryController.IsPlayStorying);
        Assert.False(Global.Joystick.gameObject.activeInHierarchy);
        Loopback.Pump(() => StoryController.IsPlayStoryEnd);
        Assert.True(Global.Joystick.gameObject.activeInHierarchy);
    }
}
