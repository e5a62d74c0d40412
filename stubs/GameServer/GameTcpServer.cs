// Stand-in for the game server: TCP on 127.0.0.1 with the client's frame layout. It logs each
// request (command name and text) and answers from the data file.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AldaRix.GameEngine.Network.Protocol;
using ProtoBuf;

namespace GameServer
{
    public class GameTcpServer
    {
        readonly ServerData data;
        readonly ServerEntry server;
        readonly World world;
        /// <summary>Login tokens issued by the login server: token → uid.</summary>
        public static readonly ConcurrentDictionary<string, string> Tokens = new ConcurrentDictionary<string, string>();
        static int nextRandToken = 1000;

        public GameTcpServer(ServerData data, ServerEntry server)
        {
            this.data = data;
            this.server = server;
            world = new World(data);
        }

        public void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, server.port);
            listener.Start();
            Console.WriteLine("login and game server " + server.id + " on 127.0.0.1:" + server.port);
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public class Connection
        {
            public NetworkStream Stream;
            public Account Account;
            public Role Role;
            public void Reply(TCPGameServerCmds cmd, byte[] body)
            {
                var bytes = TCPOutPacket.MakeTCPOutPacket(null, body, 0, body.Length, (int)cmd).GetPacketBytes();
                lock (this) Stream.Write(bytes, 0, bytes.Length);
            }
            public void Reply(TCPGameServerCmds cmd, string text) { Reply(cmd, Encoding.UTF8.GetBytes(text)); }
        }

        /// <summary>serverID:uid:token:appID:channel:platform:engine → "uid:userName:token", -1 for a token
        /// that is not the account's, -2 for an older client (fewer fields), -3:text for a refused account.</summary>
        string Login(string[] f)
        {
            if (f.Length < 7) return "-2";
            if (!Tokens.TryGetValue(f[2], out var uid) || uid != f[1] || f[0] != server.id.ToString()) return "-1";
            var account = data.AccountByUid(uid);
            if (account.refused != null) return "-3:" + account.refused;
            return account.uid + ":" + account.name + ":" + f[2];
        }

        void Serve(TcpClient client)
        {
            var conn = new Connection { Stream = client.GetStream() };
            var reader = new TCPInPacket();
            var buf = new byte[8192];
            try
            {
                int n;
                while ((n = conn.Stream.Read(buf, 0, buf.Length)) > 0)
                    reader.WriteData(buf, 0, n, (cmd, body) => Handle(conn, (TCPGameServerCmds)cmd, Encoding.UTF8.GetString(body)));
            }
            catch (Exception e) when (e is IOException || e is InvalidOperationException) { }
            world.Leave(conn);
            client.Close();
        }

        /// <summary>The login server's one command, on the same port as the game.</summary>
        const int CMD_LOGIN_ON1 = 1;

        void Handle(Connection conn, TCPGameServerCmds cmd, string text)
        {
            string[] f = text.Split(':');
            if ((int)cmd == CMD_LOGIN_ON1)
            {
                Console.WriteLine("login " + server.id + " CMD_LOGIN_ON1 " + text);
                conn.Reply(cmd, Login(f));
                return;
            }
            Console.WriteLine("game " + server.id + " " + cmd + " " + text);
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_HEART:
                    conn.Reply(cmd, (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond).ToString());
                    break;
                case TCPGameServerCmds.CMD_ROLE_LIST:
                    // userID:userName:token:serverID
                    if (f.Length < 3 || !Tokens.TryGetValue(f[2], out var uid) || uid != f[0])
                    {
                        conn.Reply(cmd, "-1");
                        break;
                    }
                    conn.Account = data.AccountByUid(uid);
                    var roles = conn.Account.roles.Where(r => r.serverID == server.id).Select(r => r.roleID + "$" + r.name);
                    conn.Reply(cmd, string.Join(":", roles));
                    break;
                case TCPGameServerCmds.CMD_INIT_GAME:
                    // userID:roleID
                    conn.Role = conn.Account?.roles.FirstOrDefault(r => f.Length > 1 && r.roleID.ToString() == f[1] && r.serverID == server.id);
                    if (conn.Role == null) break;
                    var ms = new MemoryStream();
                    Serializer.Serialize(ms, world.ToRoleData(conn.Role));
                    conn.Reply(cmd, ms.ToArray());
                    break;
                case TCPGameServerCmds.CMD_PLAY_GAME:
                    if (conn.Role == null) break;
                    conn.Reply(cmd, conn.Role.roleID + ":" + Interlocked.Increment(ref nextRandToken));
                    world.Enter(conn);
                    break;
                default:
                    world.Handle(conn, cmd, f);
                    break;
            }
        }
    }
}
