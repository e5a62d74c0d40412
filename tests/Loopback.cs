/*
 * Accepts the client's single TCP connection on a free local port and decodes each incoming frame,
 * on a background thread, into a command and UTF-8 text queued in Received. It writes framed
 * replies back on the same stream. Next takes queued requests in order, and Pump advances the game
 * loop until a test's condition holds; both throw TimeoutException after 5 seconds.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AldaRix.GameEngine.Network.Protocol;
using UnityEngine;

/// <summary>
/// A server end on 127.0.0.1 for the client's connection: reads its frames and writes replies.
/// </summary>
public sealed class Loopback : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which Port reads back after Start.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    NetworkStream stream;
    public readonly BlockingCollection<(TCPGameServerCmds cmd, string text)> Received = new BlockingCollection<(TCPGameServerCmds, string)>();

    public Loopback()
    {
        listener.Start();
        new Thread(() =>
        {
            try
            {
                // Only one client is accepted. stream stays null until then, so Reply only works
                // after the client has connected.
                var client = listener.AcceptTcpClient();
                stream = client.GetStream();
                var reader = new TCPInPacket();
                var buf = new byte[4096];
                int n;
                while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                    reader.WriteData(buf, 0, n, (cmd, body) => Received.Add(((TCPGameServerCmds)cmd, Encoding.UTF8.GetString(body))));
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public (TCPGameServerCmds cmd, string text) Next()
    {
        Assert(Received.TryTake(out var item, 5000), "no request came");
        return item;
    }

    public void Reply(TCPGameServerCmds cmd, byte[] body)
    {
        var bytes = TCPOutPacket.MakeTCPOutPacket(null, body, 0, body.Length, (int)cmd).GetPacketBytes();
        stream.Write(bytes, 0, bytes.Length);
    }

    public void Reply(TCPGameServerCmds cmd, string text) { Reply(cmd, Encoding.UTF8.GetBytes(text)); }

    /// <summary>Runs frames of the game, at least one, until the condition holds.</summary>
    public static void Pump(Func<bool> done)
    {
        // The game loop needs a MainGame; one is created on first use.
        if (MainGame._current == null) new GameObject("MainGame").AddComponent<MainGame>();
        var until = DateTime.Now.AddSeconds(5);
        do
        {
            // The deadline is checked before every frame, so a condition still false after 5
            // seconds throws.
            Assert(DateTime.Now < until, "timed out");
            EngineLoop.Frame(0.02f);
            Thread.Sleep(5);
        }
        while (!done());
    }

    static void Assert(bool ok, string what) { if (!ok) throw new TimeoutException(what); }

    public void Dispose() { listener.Stop(); stream?.Dispose(); }
}
