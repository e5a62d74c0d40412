// Stand-in for the game's servers: the data file that the person running it writes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public class ServerData
    {
        /// <summary>The platform web service's port (server list, account login, register, notice).</summary>
        public int httpPort { get; set; } = 8880;
        public List<ServerEntry> servers { get; set; } = new List<ServerEntry>();
        public List<Notice> notices { get; set; } = new List<Notice>();
        public List<Account> accounts { get; set; } = new List<Account>();

        public static ServerData Load(string path)
        {
            return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
        }

        public Account AccountByUid(string uid) { return accounts.FirstOrDefault(a => a.uid == uid); }
    }

    /// <summary>One server of the list: its login and game port is served here. status: 1 recommended,
    /// 2 open, 4 in maintenance (maintainText), 6 hidden.</summary>
    public class ServerEntry
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public int port { get; set; }
        public int order { get; set; }
        public int status { get; set; } = 2;
        public string maintainText { get; set; } = "";
    }

    public class Notice
    {
        public string title { get; set; } = "";
        public string content { get; set; } = "";
    }

    public class Account
    {
        public string name { get; set; } = "";
        public string password { get; set; } = "";
        public string uid { get; set; } = "";
        /// <summary>Set to refuse the account at the login server, with this text.</summary>
        public string refused { get; set; }
        public List<Role> roles { get; set; } = new List<Role>();
    }

    public class Role
    {
        public int roleID { get; set; }
        public string name { get; set; } = "";
        public int serverID { get; set; }
        public int mapCode { get; set; }
        public int faction { get; set; }
    }
}
