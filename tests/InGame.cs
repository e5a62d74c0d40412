using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine.Sprite;
using ProtoBuf;
using Server.Data;
using UnityEngine;

/// <summary>
/// The game, entered the way the program enters it: role list, role data, go-ahead. Map 1 is
/// 20 x 20 cells of 100 pixels, with a wall on row 10 open at cells 15 and 16.
/// </summary>
public abstract class InGame : IDisposable
{
    protected readonly Loopback server = new Loopback();
    protected readonly GScene scene;

    protected InGame()
    {
        Global.Data = new GData();
        GameInstance.Game = new TCPGame();
        GameInstance.Game.Connect("127.0.0.1", server.Port);
        Loopback.Pump(() => server.Received.Count > 0);
        server.Next();
        server.Reply(TCPGameServerCmds.CMD_ROLE_LIST, "7$Hero");
        Loopback.Pump(() => server.Received.Count > 0);
        server.Next();
        server.Reply(TCPGameServerCmds.CMD_INIT_GAME, Proto(new RoleData
        {
            RoleID = 7, RoleName = "Hero", MapCode = 1, Level = 10, PosX = 550, PosY = 550, LifeV = 200, MaxLifeV = 200, MagicV = 10, MaxMagicV = 100,
            AutoLifeV = 50, KaiFuTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), GoodsDataList = new List<GoodsData> { new GoodsData { Id = 1, GoodsID = 1001, GCount = 5 }, new GoodsData { Id = 2, GoodsID = 1003, GCount = 1 } },
        }));
        Loopback.Pump(() => server.Received.Count > 0);
        server.Next();
        server.Reply(TCPGameServerCmds.CMD_PLAY_GAME, "7:1");
        Loopback.Pump(() => Global.Data.GameScene != null);
        scene = Global.Data.GameScene;
    }

    public void Dispose()
    {
        if (PlayZone.GlobalPlayZone != null)
            UnityEngine.Object.DestroyImmediate(PlayZone.GlobalPlayZone.gameObject);
        GameInstance.Game.tcpClient.Destroy();
        server.Dispose();
    }

    protected static byte[] Proto<T>(T value)
    {
        var ms = new MemoryStream();
        Serializer.Serialize(ms, value);
        return ms.ToArray();
    }

    protected GSprite Monster(int id, int x, int y, double life = 100)
    {
        server.Reply(TCPGameServerCmds.CMD_SYSTEM_MONSTER, Proto(new MonsterData { RoleID = id, RoleName = "Wolf", PosX = x, PosY = y, LifeV = life, MaxLifeV = 100 }));
        Loopback.Pump(() => scene.FindSprite("Role_" + id) != null);
        return scene.FindSprite("Role_" + id);
    }

    /// <summary>A tap on the screen where the main camera sees the world point, as the device gives it.</summary>
    protected static void Tap(float x, float y, float z)
    {
        Input.Tap(Camera.main.WorldToScreenPoint(new Vector3(x, y, z)));
    }

    protected (TCPGameServerCmds cmd, string text) NextOf(TCPGameServerCmds cmd)
    {
        Loopback.Pump(() => server.Received.Any(r => r.cmd == cmd));
        while (true)
        {
            var r = server.Next();
            if (r.cmd == cmd) return r;
        }
    }

    /// <summary>The active object of the HUD whose path ends with this one.</summary>
    protected static GameObject InHud(string path)
    {
        return PlayZone.GlobalPlayZone.GetComponentsInChildren<Transform>()
            .Where(t => t.gameObject.activeInHierarchy && (t.name == path || PathOf(t).EndsWith("/" + path)))
            .Select(t => t.gameObject).LastOrDefault();
    }

    protected static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    protected static string Text(string path) { return InHud(path)?.GetComponent<UILabel>().text; }

    /// <summary>The hint on the main screen, null before the first; read without Find, which would add a blank one to the window root.</summary>
    protected static string Hint() { return Super.MainWindowRoot.GetComponentsInChildren<UILabel>(true).LastOrDefault(l => l.name == "HintMainText")?.text; }

    protected static void Click(string path)
    {
        UICamera.lastTouchPosition = new Vector2(Screen.width / 2, Screen.height / 2);
        UICamera.Notify(InHud(path), "OnClick", null);
        Loopback.Pump(() => true);
    }

    /// <summary>A click on the component's object.</summary>
    protected static void Press(Component c)
    {
        UICamera.Notify(c.gameObject, "OnClick", null);
        Loopback.Pump(() => true);
    }
}
