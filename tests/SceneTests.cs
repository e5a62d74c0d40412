/*
 * Drives the world scene through taps, auto fight, auto routes and server replies, and checks the
 * commands the client sends and the sprites and data it shows. A test acts, takes the next sent
 * command of a kind with NextOf and splits its colon-separated text, then waits on Loopback.Pump
 * until the scene reaches the expected state. Tap takes map coordinates divided by 100, so the tap
 * at 3.5, 13.5 becomes the target 350,1350.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Sprite;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The world scene.
/// </summary>
public class SceneTests : InGame
{
    [Fact]
    public void ATapOnTheGroundWalksTheLeaderRoundTheWallAndTellsTheServer()
    {
        GSprite leader = scene.GetLeader();
        Assert.Equal(new Point(550, 550), leader.Coordinate);
        Tap(3.5f, 0f, 13.5f);
        // The move's first six fields are 7, 1, the leader's start 550,550 and the tapped target
        // 350,1350, and field 9 holds the planned path.
        string[] move = NextOf(TCPGameServerCmds.CMD_SPR_MOVE2).text.Split(':');
        Assert.Equal(new[] { "7", "1", "550", "550", "350", "1350" }, move.Take(6));
        // Path points are joined by '|' and each point is 'x_y', so '1450_1050' becomes [1450,
        // 1050].
        var path = move[9].Split('|').Select(p => p.Split('_').Select(int.Parse).ToArray()).ToList();
        // A point fails when its y lies in row 10 and its x left of column 15. For example,
        // 1450_1050 gives 10 and 14 and fails, while 1550_1050 gives 15 and passes, so the path
        // has to go round the wall's end.
        Assert.All(path, p => Assert.False(p[1] / 100 == 10 && p[0] / 100 < 15, "the path crosses the wall at " + p[0] + "," + p[1]));
        // The leader reaches the target only as the scene is pumped, and it stands once the walk
        // is over.
        Loopback.Pump(() => leader.Coordinate == new Point(350, 1350));
        Assert.Equal(GActions.Stand, leader.Action);
    }

    [Fact]
    public void AutoFightCastsThePriorityChoiceAtTheTappedMonsterAndTheInjuryLowersItsLife()
    {
        // The wolf stands 200 units right of the leader, and the tap at 7.5, 5.5 lands on it and
        // locks it as Role_501.
        GSprite wolf = Monster(501, 750, 550);
        Tap(7.5f, 0.5f, 5.5f);
        Loopback.Pump(() => scene.GetLeader().LockObject == "Role_501");
        scene.StartAutoFight(-1);
        // No default skill: the occupation's base skill (100), in range of 150.
        string[] cast = NextOf(TCPGameServerCmds.CMD_SPR_MAGICCODE).text.Split(':');
        Assert.Equal(new[] { "7", "1", "100" }, cast.Take(3));
        Assert.Equal("501", cast[6]);
        // In the injury reply, the fifth field is the life left. It is 60 here, and both the
        // sprite and the monster table take that value. The second injury leaves 0, which kills
        // the wolf and clears the leader's lock.
        server.Reply(TCPGameServerCmds.CMD_SPR_INJURE, "7:501:0:40:60:10:0:0");
        Loopback.Pump(() => wolf.VLife == 60);
        Assert.Equal(60, Global.Data.SystemMonsters[501].LifeV);
        server.Reply(TCPGameServerCmds.CMD_SPR_INJURE, "7:501:0:60:0:10:0:0");
        Loopback.Pump(() => wolf.Action == GActions.Death);
        Assert.Null(scene.GetLeader().LockObject);
    }

    [Fact]
    public void AMonsterOutOfReachIsWalkedToFirst()
    {
        // At 1250,550 the monster is 700 units away, well past the 150 range, so auto fight sends
        // a move and no cast.
        Monster(502, 1250, 550);
        scene.GetLeader().LockObject = "Role_502";
        scene.StartAutoFight(-1);
        Loopback.Pump(() => server.Received.Any(r => r.cmd == TCPGameServerCmds.CMD_SPR_MOVE2));
        Assert.DoesNotContain(server.Received, r => r.cmd == TCPGameServerCmds.CMD_SPR_MAGICCODE);
        string[] move = NextOf(TCPGameServerCmds.CMD_SPR_MOVE2).text.Split(':');
        Assert.Equal("0", move[7]);
    }

    [Fact]
    public void SkillPriorityFallsBackToTheBaseSkillWhenTheChosenOnesCannotBeCast()
    {
        // DefaultSkillID 101 is not chosen until MagicV is raised to 50, and a cooldown on 101
        // turns the choice back to base skill 100.
        Global.Data.roleData.DefaultSkillID = 101;
        Assert.Equal(100, scene.GetAutoUseSkillID());
        Global.Data.roleData.MagicV = 50;
        Assert.Equal(101, scene.GetAutoUseSkillID());
        Global.AddSkillCoolDown(101, true);
        Assert.Equal(100, scene.GetAutoUseSkillID());
        // The range of 150 counted in cells of 100, by integer division: 150 / 100 = 1.
        Assert.Equal(150 / 100, scene.GetSkillAttackGridNum());
    }

    [Fact]
    public void LowLifeDrinksAPotionAndTooLowLifeGoesHome()
    {
        Monster(503, 650, 550);
        scene.GetLeader().LockObject = "Role_503";
        // With life at 80 and the target locked, starting auto fight uses goods 1001 at once.
        Global.Data.roleData.LifeV = 80;
        scene.StartAutoFight(-1);
        Assert.Equal("7:1:1001", NextOf(TCPGameServerCmds.CMD_SPR_USEGOODS).text);
        Global.Data.AutoFightData.LifeLessThanXDo = true;
        Global.Data.AutoFightData.LifeLessThanX = 30;
        // With the go-home option on at 30, life 40 leads to goods 1003 with field 1 at 2 instead
        // of 1, and auto fight stops.
        Global.Data.roleData.LifeV = 40;
        Global.Data.LastAddLifeTicks = 0;
        Assert.Equal("7:2:1003", NextOf(TCPGameServerCmds.CMD_SPR_USEGOODS).text);
        Assert.False(Global.IsAutoFighting());
    }

    [Fact]
    public void ARouteEndsInItsActionAndATapCancelsIt()
    {
        var states = new List<int>();
        scene.AutoFindRoadDecoNotify += (s, e) => states.Add(e.state);
        server.Reply(TCPGameServerCmds.CMD_SPR_NEWGOODSPACK, "-1::9:9:1150:550:1002:1:0:0::0:0:0:0");
        Loopback.Pump(() => scene.FindName("GoodsPack9") != null);
        // Pack 9 lies on the leader's row at 1150,550. A route ending in EXTACTION_GOODSPACK
        // records states 0 and 1, finishes by sending the pack notification, and leaves
        // AutoRoadItemsList null.
        scene.AutoFindRoad(1, new Point(1150, 550), 0, ExtActionTypes.EXTACTION_GOODSPACK);
        Assert.True(scene.IsAutoFindRoad());
        Assert.Equal(TCPGameServerCmds.CMD_SPR_NOTIFY_GETGOODSPACK, NextOf(TCPGameServerCmds.CMD_SPR_NOTIFY_GETGOODSPACK).cmd);
        Assert.Null(Global.Data.AutoRoadItemsList);
        Assert.Equal(new[] { 0, 1 }, states);

        scene.AutoFindRoad(1, new Point(350, 1350), 0, ExtActionTypes.EXTACTION_NONE);
        NextOf(TCPGameServerCmds.CMD_SPR_MOVE2);
        Tap(9f, 0f, 5f);
        Assert.Equal(TCPGameServerCmds.CMD_SPR_STOPMOVE, NextOf(TCPGameServerCmds.CMD_SPR_STOPMOVE).cmd);
        Assert.False(scene.IsAutoFindRoad());
    }

    [Fact]
    public void APackTappedInTheLeadersCellIsPickedUpAndLeavesTheMap()
    {
        // Pack 4 at 580,520 falls in the leader's cell 5,5 (580/100 and 520/100), and the tap
        // there sends just 7.
        server.Reply(TCPGameServerCmds.CMD_SPR_NEWGOODSPACK, "-1::4:4:580:520:1002:2:0:0::0:0:0:0");
        Loopback.Pump(() => scene.FindName("GoodsPack4") != null);
        Tap(5.8f, 0.5f, 5.2f);
        Assert.Equal("7", NextOf(TCPGameServerCmds.CMD_SPR_NOTIFY_GETGOODSPACK).text);
        server.Reply(TCPGameServerCmds.CMD_SPR_DELGOODSPACK, "4:7:1");
        Loopback.Pump(() => scene.FindName("GoodsPack4") == null);
    }

    [Fact]
    public void AnExpiredPackIsNotShown()
    {
        // 61000 ms puts the pack's production just over a minute before the client's corrected
        // local time.
        long produced = Global.GetCorrectLocalTime() - 61000;
        server.Reply(TCPGameServerCmds.CMD_SPR_NEWGOODSPACK, "-1::5:5:580:520:1002:2:" + produced + ":0::0:0:0:0");
        Monster(504, 1650, 1650);
        Assert.Null(scene.FindName("GoodsPack5"));
    }

    [Fact]
    public void NPCsAndOtherRolesComeAndGoByTheServersWord()
    {
        server.Reply(TCPGameServerCmds.CMD_SPR_NEWNPC, Proto(new NPCRole { RoleString = "<NPC ID=\"3\" SName=\"Elder\"/>", PosX = 1250, PosY = 450, MapCode = 1 }));
        server.Reply(TCPGameServerCmds.CMD_OTHER_ROLE, Proto(new RoleData { RoleID = 9, RoleName = "Sage", MapCode = 1, PosX = 950, PosY = 950, LifeV = 10, MaxLifeV = 10 }));
        Loopback.Pump(() => scene.FindSprite("Role_9") != null && scene.FindSprite(Global.GetNPCName(3)) != null);
        Assert.Equal(GSpriteTypes.NPC, scene.FindSprite(Global.GetNPCName(3)).SpriteType);
        Assert.Equal("Sage", scene.FindSprite("Role_9").ShowName);
        // The state update names NPC 3 as 0x60000000 + 3, that is 1610612739.
        server.Reply(TCPGameServerCmds.CMD_SPR_UPDATENPCSTATE, (0x60000000 + 3) + ":2");
        Loopback.Pump(() => scene.FindSprite(Global.GetNPCName(3)).TaskState == (NPCTaskStates)2);
        // A fake role sent with LifeV 0 shows as dead, under the name inside its RoleDataMini.
        server.Reply(TCPGameServerCmds.CMD_SPR_NEWFAKEROLE, Proto(new FakeRoleData { FakeRoleID = 11, FakeRoleType = 1, MyRoleDataMini = new RoleDataMini { RoleID = 11, RoleName = "Stall", PosX = 750, PosY = 750, LifeV = 0 } }));
        Loopback.Pump(() => scene.FindSprite("Role_11") != null);
        Assert.Equal(GActions.Death, scene.FindSprite("Role_11").Action);
        Assert.Equal("Stall", scene.FindSprite("Role_11").ShowName);
        scene.GetLeader().LockObject = "Role_9";
        server.Reply(TCPGameServerCmds.CMD_SPR_LEAVE, "9:0");
        server.Reply(TCPGameServerCmds.CMD_SPR_DELNPC, "3:1");
        Loopback.Pump(() => scene.FindSprite("Role_9") == null && scene.FindSprite(Global.GetNPCName(3)) == null);
        Assert.Null(scene.GetLeader().LockObject);
    }

    [Fact]
    public void TheLeaderRisesAgainWithFullLifeWhereTheServerSays()
    {
        // An injury of 200 leaves the leader at 0 life, so it dies. The revive reply then carries
        // the position 150,150, and life comes back at 200.
        server.Reply(TCPGameServerCmds.CMD_SPR_INJURE, "501:7:0:200:0:10:0:0");
        Loopback.Pump(() => scene.GetLeader().Action == GActions.Death);
        server.Reply(TCPGameServerCmds.CMD_SPR_REALIVE, "7:150:150:0");
        Loopback.Pump(() => scene.GetLeader().Coordinate == new Point(150, 150));
        Assert.Equal(200, scene.GetLeader().VLife);
    }

    [Fact]
    public void ALevelUpShakesTheMapAndShowsOverTheLeader()
    {
        // The third field carries level 11. The level-up enables the camera's shake component and
        // adds LevelUp and ExpText under the leader.
        server.Reply(TCPGameServerCmds.CMD_SPR_EXPCHANGE, "7:500:11:100");
        Loopback.Pump(() => Global.Data.roleData.Level == 11);
        Assert.True(Camera.main.GetComponent<XftCameraShakeComp>().enabled);
        Assert.NotNull(scene.GetLeader().Trans.Find("LevelUp"));
        Assert.NotNull(scene.GetLeader().Trans.Find("ExpText"));
    }
}
