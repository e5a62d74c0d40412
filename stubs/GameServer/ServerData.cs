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
        public List<MapEntry> maps { get; set; } = new List<MapEntry>();
        public List<GuildEntry> guilds { get; set; } = new List<GuildEntry>();
        public XianShiEntry xianShi { get; set; }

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
        public int posX { get; set; }
        public int posY { get; set; }
        public int occupation { get; set; }
        public int level { get; set; } = 1;
        public int lifeV { get; set; } = 100;
        public int magicV { get; set; } = 100;
        /// <summary>The life a hit of this role takes from a monster.</summary>
        public int attack { get; set; } = 10;
        public List<Goods> goods { get; set; } = new List<Goods>();
        /// <summary>The skills the role has learnt.</summary>
        public List<int> skills { get; set; } = new List<int>();
        /// <summary>Diamonds, big-wheel draws left and done, today's and all top-ups, investment days, growth fund bought, new-role gift step and its time (ms), what was claimed.</summary>
        public int userMoney { get; set; }
        public int wheelLeft { get; set; }
        public int wheelDone { get; set; }
        public int dayTopUp { get; set; }
        public int totalTopUp { get; set; }
        public int investDays { get; set; }
        public bool growthBought { get; set; }
        public int newStep { get; set; }
        public long stepTime { get; set; }
        public List<string> claimed { get; set; } = new List<string>();
    }

    /// <summary>The limited-time activities: dates, wheel prizes, tiers (need = top-up, buys, or rebirth*100+level), gift minutes per step.</summary>
    public class XianShiEntry
    {
        public string start { get; set; } = "";
        public string end { get; set; } = "";
        public List<string> wheelPrizes { get; set; } = new List<string>();
        public List<Tier> single { get; set; } = new List<Tier>();
        public List<Tier> total { get; set; } = new List<Tier>();
        public List<Tier> exchange { get; set; } = new List<Tier>();
        public List<Tier> investment { get; set; } = new List<Tier>();
        public List<Tier> growth { get; set; } = new List<Tier>();
        public List<int> giftMinutes { get; set; } = new List<int>();
    }

    public class Tier
    {
        public int id { get; set; }
        public int need { get; set; }
        public int day { get; set; }
        public int count { get; set; }
        public int itemType { get; set; }
        public string goodsOne { get; set; } = "";
        public string goodsTwo { get; set; } = "";
    }

    public class Goods
    {
        public int dbID { get; set; }
        public int goodsID { get; set; }
        public int count { get; set; }
    }

    /// <summary>A guild: its members by role ID with their rank (1 leader, 2 deputy, 3 elder, 0 member).</summary>
    public class GuildEntry
    {
        public int bhid { get; set; }
        public string name { get; set; } = "";
        public string bulletin { get; set; } = "";
        public int money { get; set; }
        public int level { get; set; } = 1;
        public int verify { get; set; }
        public List<GuildMember> members { get; set; } = new List<GuildMember>();
    }

    public class GuildMember
    {
        public int roleID { get; set; }
        public int zhiwu { get; set; }
    }

    /// <summary>What stands on a map when the server starts.</summary>
    public class MapEntry
    {
        public int code { get; set; }
        public List<MonsterEntry> monsters { get; set; } = new List<MonsterEntry>();
        public List<NpcEntry> npcs { get; set; } = new List<NpcEntry>();
        public List<PackEntry> goodsPacks { get; set; } = new List<PackEntry>();
    }

    public class MonsterEntry
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public int x { get; set; }
        public int y { get; set; }
        public int life { get; set; } = 100;
        public int maxLife { get; set; } = 100;
        /// <summary>The monster's kind in the client's monster table.</summary>
        public int kind { get; set; }
        public int level { get; set; } = 1;
    }

    public class NpcEntry
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public int x { get; set; }
        public int y { get; set; }
    }

    public class PackEntry
    {
        public int autoID { get; set; }
        public int goodsID { get; set; }
        public int num { get; set; } = 1;
        public int x { get; set; }
        public int y { get; set; }
    }
}
