/*
 * Exercises TCPGame against a Loopback. It checks the exact text senders put on the wire, which
 * senders wait for PlayGame, the role list, init and play-game exchange that starts play, an
 * account with no role, a closed connection and the heartbeat round trip. Connected skips the game
 * entry by opening the raw client, while Entering goes through Connect and has already consumed
 * its role list request.
 */
using System.IO;
using System.Threading;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;
using ProtoBuf;
using Server.Data;
using Xunit;

public class NetworkTests
{
    static TCPGame Connected(Loopback server)
    {
        var game = new TCPGame();
        // Role id 1001 is the first field of each sender's text here.
        game.CurrentSession.RoleID = 1001;
        game.tcpClient.Connect("127.0.0.1", server.Port);
        // SpinUntil gives up after 5000 ms even if not connected; the next Next then times out.
        SpinWait.SpinUntil(() => game.tcpClient.Connected, 5000);
        return game;
    }

    /// <summary>A game connected through TCPGame.Connect, its role list request already read.</summary>
    static TCPGame Entering(Loopback server)
    {
        Global.Data = new GData();
        var game = new TCPGame();
        game.Connect("127.0.0.1", server.Port);
        Loopback.Pump(() => server.Received.Count > 0);
        server.Next();
        return game;
    }

    [Fact]
    public void ASenderPutsItsCommandAndExactTextOnTheWire()
    {
        using var server = new Loopback();
        var game = Connected(server);
        Global.Data = new GData { PlayGame = true };
        game.SpriteTaskTransport(2, 50, 60);
        Assert.Equal((TCPGameServerCmds.CMD_SPR_TASK_TRANSPORT, "1001:2:50:60:0:0"), server.Next());
        game.SpriteSearchRoles("a:b", 1);
        // The colon in the name is removed, since colon separates fields: "a:b" goes out as "ab".
        Assert.Equal("1001:ab:1", server.Next().text);
    }

    [Fact]
    public void GuardedSendersAreSilentUntilPlayGame()
    {
        using var server = new Loopback();
        var game = Connected(server);
        Global.Data = new GData { PlayGame = false };
        // With PlayGame false, the transport request is not sent, so the first request read is the
        // heartbeat.
        game.SpriteTaskTransport(2, 50, 60);
        game.SpriteHeart();
        Assert.Equal(TCPGameServerCmds.CMD_SPR_HEART, server.Next().cmd);
    }

    [Fact]
    public void TheGameEntryRepliesReachTheirHandlersOnTheMainThreadAndStartPlay()
    {
        using var server = new Loopback();
        Global.Data = new GData();
        var game = new TCPGame();
        game.CurrentSession.UserID = "u1";
        game.CurrentSession.UserToken = "tok";
        game.Connect("127.0.0.1", server.Port);

        Loopback.Pump(() => server.Received.Count > 0);
        Assert.Equal((TCPGameServerCmds.CMD_ROLE_LIST, "u1::tok:"), server.Next());
        // From a list of two roles, the client asks to init the first, role 7.
        server.Reply(TCPGameServerCmds.CMD_ROLE_LIST, "7$Hero:8$Other");
        Loopback.Pump(() => server.Received.Count > 0);
        Assert.Equal((TCPGameServerCmds.CMD_INIT_GAME, "u1:7"), server.Next());

        var ms = new MemoryStream();
        Serializer.Serialize(ms, new RoleData { RoleID = 7, MapCode = 1 });
        server.Reply(TCPGameServerCmds.CMD_INIT_GAME, ms.ToArray());
        Loopback.Pump(() => server.Received.Count > 0);
        Assert.Equal((TCPGameServerCmds.CMD_PLAY_GAME, "7"), server.Next());
        // After the init reply, the session and Global.Data share one RoleData object.
        Assert.Same(Global.Data.roleData, game.CurrentSession.roleData);
        Assert.Equal(1, Global.Data.roleData.MapCode);

        server.Reply(TCPGameServerCmds.CMD_PLAY_GAME, "7:1234");
        Loopback.Pump(() => Global.Data.PlayGame);
        Assert.Equal(1234, game.CurrentSession.RoleRandToken);
        // Entering play created the PlayZone, which is removed here because no InGame disposes it.
        UnityEngine.Object.DestroyImmediate(PlayZone.GlobalPlayZone.gameObject);
    }

    [Fact]
    public void AnAccountWithoutARoleDoesNotEnter()
    {
        using var server = new Loopback();
        var game = Entering(server);
        // "-1" is the role list reply of an account with no role.
        server.Reply(TCPGameServerCmds.CMD_ROLE_LIST, "-1");
        TCPPing.LastPing = -1;
        game.SpriteHeart();
        Assert.Equal(TCPGameServerCmds.CMD_SPR_HEART, server.Next().cmd);
        server.Reply(TCPGameServerCmds.CMD_SPR_HEART, TimeManager.GetCorrectLocalTime().ToString());
        // Replies are handled in order: once the heartbeat's is, the role list's was.
        Loopback.Pump(() => TCPPing.LastPing >= 0);
        // No init request followed, and the role id stayed 0.
        Assert.Empty(server.Received);
        Assert.Equal(0, game.CurrentSession.RoleID);
    }

    [Fact]
    public void TheServerClosingTheConnectionStopsPlay()
    {
        var server = new Loopback();
        Entering(server);
        Global.Data.PlayGame = true;
        // Disposing closes the stream, which the client sees as the server dropping the
        // connection.
        server.Dispose();
        Loopback.Pump(() => !Global.Data.PlayGame);
    }

    [Fact]
    public void TheHeartbeatReplyClosesThePingRoundTrip()
    {
        using var server = new Loopback();
        var game = Entering(server);
        TCPPing.LastPing = -1;
        game.SpriteHeart();
        Assert.Equal(TCPGameServerCmds.CMD_SPR_HEART, server.Next().cmd);
        // The server's time is a minute ahead. After the reply, the corrected local time is within
        // 5 seconds of it, so the client takes the server's clock.
        long serverTime = TimeManager.GetCorrectLocalTime() + 60000;
        server.Reply(TCPGameServerCmds.CMD_SPR_HEART, serverTime.ToString());
        Loopback.Pump(() => TCPPing.LastPing >= 0);
        // Once the round trip is closed, RecordRecvCmd returns false for the heartbeat.
        Assert.False(TCPPing.RecordRecvCmd((int)TCPGameServerCmds.CMD_SPR_HEART));
        Assert.InRange(TimeManager.GetCorrectLocalTime() - serverTime, -5000, 5000);
    }
}
