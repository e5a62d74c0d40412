// Stand-in for the game's servers: the data file that the person running it writes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public class ServerData
    {
        public List<ServerEntry> servers { get; set; } = new List<ServerEntry>();
        public List<Account> accounts { get; set; } = new List<Account>();

        public static ServerData Load(string path)
        {
            return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
        }

        public Account AccountByUid(string uid) { return accounts.FirstOrDefault(a => a.uid == uid); }
    }

    /// <summary>One game server of the list: its game port is served here.</summary>
    public class ServerEntry
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public int port { get; set; }
    }

    public class Account
    {
        public string name { get; set; } = "";
        public string password { get; set; } = "";
        public string uid { get; set; } = "";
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
