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
        public JieRiData jieRi { get; set; } = new JieRiData();
        /// <summary>The seven-day goals (the progress each needs) and the closed-beta rewards.</summary>
        public List<SevenDayGoal> sevenDayGoals { get; set; } = new List<SevenDayGoal>();
        public List<FengceEntry> fengce { get; set; } = new List<FengceEntry>();
        /// <summary>The stories a role plays in order, one at each entry until it has seen them.</summary>
        public List<int> stories { get; set; } = new List<int>();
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
        /// <summary>The auto-fight drink thresholds (percent) and pickup filter flag kept for the role.</summary>
        public int autoLifeV { get; set; }
        public int autoMagicV { get; set; }
        public int getThingFlag { get; set; }
        /// <summary>The tasks it is doing, the daily tasks done today, its battle daily tasks.</summary>
        public List<TaskEntry> tasks { get; set; } = new List<TaskEntry>();
        public int dailyDone { get; set; }
        public List<BattleTaskEntry> battleTasks { get; set; } = new List<BattleTaskEntry>();
        /// <summary>Crystals (spent in the exchange shop), VIP level, today's and the festival's top-up.</summary>
        public int jingYuan { get; set; }
        public int vipLevel { get; set; }
        public int todayYuanBao { get; set; }
        public int jieRiYuanBao { get; set; }
        /// <summary>The day of its seven-day goals, its progress by goal id and the goals and closed-beta
        /// activities it claimed; its star holes by star id.</summary>
        public int sevenDayDay { get; set; }
        public Dictionary<string, int> sevenDayProgress { get; set; } = new Dictionary<string, int>();
        public List<int> sevenDayClaimed { get; set; } = new List<int>();
        public List<int> fengceClaimed { get; set; } = new List<int>();
        public Dictionary<string, int> stars { get; set; } = new Dictionary<string, int>();
        /// <summary>The last story the role has seen (0 = none, so the opening story plays).</summary>
        public int storyID { get; set; }
        /// <summary>Diamonds, big-wheel draws left and done, all top-ups, investment days, growth fund bought, new-role gift step and its time (ms), what was claimed.</summary>
        public int userMoney { get; set; }
        public int wheelLeft { get; set; }
        public int wheelDone { get; set; }
        public int totalTopUp { get; set; }
        public int investDays { get; set; }
        public bool growthBought { get; set; }
        public int newStep { get; set; }
        public long stepTime { get; set; }
        public List<string> claimed { get; set; } = new List<string>();
    }

    public class TaskEntry
    {
        public int dbID { get; set; }
        public int taskID { get; set; }
        public int starLevel { get; set; } = 1;
        public long exp { get; set; }
        public int money { get; set; }
        public int xingHun { get; set; }
    }

    /// <summary>A battle daily task (the client's BattleTask.xml ID), its progress, and the one that follows it.</summary>
    public class BattleTaskEntry
    {
        public int taskID { get; set; }
        public int status { get; set; }
        public int target { get; set; }
        public int next { get; set; }
    }

    public class SevenDayGoal
    {
        public int id { get; set; }
        public int target { get; set; }
    }

    /// <summary>A closed-beta reward: its activity (52 login, 53 level), the level it needs, and what the
    /// panel shows.</summary>
    public class FengceEntry
    {
        public int activity { get; set; }
        public int level { get; set; }
        public string condition { get; set; } = "";
        public string award { get; set; } = "";
        public string start { get; set; } = "";
        public string end { get; set; } = "";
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
        /// <summary>Worn (above 0) and its forge level, for the role's model.</summary>
        public int worn { get; set; }
        public int forge { get; set; }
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

    /// <summary>The exchange shop's offers, the festival's daily top-up rows, top-up king places and
    /// flash sale, and the VIP daily awards.</summary>
    public class JieRiData
    {
        public List<DuiHuanOffer> duiHuan { get; set; } = new List<DuiHuanOffer>();
        public List<MeiRiRow> meiRi { get; set; } = new List<MeiRiRow>();
        public int kingPlaces { get; set; } = 3;
        public List<QiangGouOffer> qiangGou { get; set; } = new List<QiangGouOffer>();
        public List<VipAward> vipAwards { get; set; } = new List<VipAward>();
    }

    /// <summary>An offer: its crystal cost, daily limit (-1 none), the goods it gives and the goods it needs (0 none).</summary>
    public class DuiHuanOffer
    {
        public int id { get; set; }
        public int moJing { get; set; }
        public int dayNum { get; set; } = -1;
        public int goodsID { get; set; }
        public int count { get; set; } = 1;
        public int needGoodsID { get; set; }
    }

    public class MeiRiRow
    {
        public int id { get; set; }
        public int need { get; set; }
    }

    /// <summary>A flash-sale goods: how many the server sells and how many one role may buy.</summary>
    public class QiangGouOffer
    {
        public int goodsID { get; set; }
        public int total { get; set; }
        public int perRole { get; set; }
    }

    public class VipAward
    {
        public int id { get; set; }
        public int needVip { get; set; }
    }
}
