// Stand-in for the game server's social side: other roles' attributes, friends, lookups by name,
// and the guilds of the data file (list, create, apply and agree, details, members, ranks,
// removal, quitting, disbanding, bulletin). Changes live as long as the server runs.
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        List<GuildEntry> guilds;
        readonly Dictionary<int, List<FriendData>> friends = new Dictionary<int, List<FriendData>>();
        int nextFriendID = 1;

        IEnumerable<Role> AllRoles { get { return data.accounts.SelectMany(a => a.roles); } }
        Role RoleByID(int id) { return AllRoles.FirstOrDefault(r => r.roleID == id); }
        GuildEntry Guild(int bhid) { return guilds.FirstOrDefault(g => g.bhid == bhid); }
        GuildMember Member(GuildEntry g, int roleID) { return g?.members.FirstOrDefault(m => m.roleID == roleID); }

        static BangHuiMemberData ToMemberData(Role r, GuildMember m, bool online)
        {
            return new BangHuiMemberData { RoleID = r.roleID, RoleName = r.name, BHZhiwu = m.zhiwu, Level = r.level, Occupation = r.occupation, OnlineState = online ? 1 : 0 };
        }

        BangHuiDetailData Detail(GuildEntry g)
        {
            var leader = g.members.First(m => m.zhiwu == 1);
            return new BangHuiDetailData
            {
                BHID = g.bhid, BHName = g.name, BZRoleID = leader.roleID, BZRoleName = RoleByID(leader.roleID)?.name, TotalNum = g.members.Count,
                TotalMoney = g.money, BHBulletin = g.bulletin, IsVerify = g.verify, QiLevel = g.level,
                MgrItemList = g.members.Where(m => m.zhiwu > 0).Select(m => ToMemberData(RoleByID(m.roleID), m, Player(m.roleID) != null)).ToList(),
            };
        }

        /// <summary>The social requests; false for a command that is not one of them.</summary>
        bool HandleSocial(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            var me = conn.Role;
            var mine = Guild(me.faction);
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB:
                    // roleID:otherRoleID → roleID:roleName:level:changeLifeCount:occupation:bhName:lifeV:maxLifeV
                    var other = RoleByID(int.Parse(f[1]));
                    if (other != null)
                        conn.Reply(cmd, string.Join(":", other.roleID, other.name, other.level, 0, other.occupation, Guild(other.faction)?.name ?? "", other.lifeV, other.lifeV));
                    return true;
                case TCPGameServerCmds.CMD_SPR_ADD_FRIEND:
                    // roleID:dbID:otherName:friendType
                    if (!friends.TryGetValue(me.roleID, out var list)) friends[me.roleID] = list = new List<FriendData>();
                    var friend = list.FirstOrDefault(x => x.OtherRoleName == f[2]) ?? new FriendData { DbID = nextFriendID++, OtherRoleName = f[2] };
                    friend.FriendType = int.Parse(f[3]);
                    if (!list.Contains(friend)) list.Add(friend);
                    conn.Reply(cmd, Proto(friend));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERYIDBYNAME:
                    // roleID:roleName:queryType → otherRoleID:roleName:queryType (-1 for nobody)
                    conn.Reply(cmd, string.Join(":", AllRoles.FirstOrDefault(r => r.name == f[1])?.roleID ?? -1, f[1], f[2]));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETBANGHUILIST:
                    conn.Reply(cmd, Proto(new BangHuiListData
                    {
                        TotalBangHuiItemNum = guilds.Count,
                        BangHuiItemDataList = guilds.Select(g => new BangHuiItemData { BHID = g.bhid, BHName = g.name, BZRoleName = RoleByID(g.members.First(m => m.zhiwu == 1).roleID)?.name, TotalNum = g.members.Count, QiLevel = g.level }).ToList(),
                    }));
                    return true;
                case TCPGameServerCmds.CMD_SPR_CREATEBANGHUI:
                    // roleID:name:bulletin → retCode:bhid:name (-1 already in a guild, -2 the name is taken)
                    if (mine != null) conn.Reply(cmd, "-1:0:" + f[1]);
                    else if (guilds.Any(g => g.name == f[1])) conn.Reply(cmd, "-2:0:" + f[1]);
                    else
                    {
                        var g = new GuildEntry { bhid = guilds.Select(x => x.bhid).DefaultIfEmpty(0).Max() + 1, name = f[1], bulletin = f[2] };
                        g.members.Add(new GuildMember { roleID = me.roleID, zhiwu = 1 });
                        guilds.Add(g);
                        me.faction = g.bhid;
                        conn.Reply(cmd, string.Join(":", 0, g.bhid, g.name));
                    }
                    return true;
                case TCPGameServerCmds.CMD_SPR_APPLYTOBHMEMBER:
                    // roleID:bhid:bhName → the applicant gets retCode, the online leader the request
                    var wanted = Guild(int.Parse(f[1]));
                    conn.Reply(cmd, wanted == null || mine != null ? "-1" : "0");
                    if (wanted != null && mine == null)
                        Player(wanted.members.First(m => m.zhiwu == 1).roleID)?.Reply(cmd, string.Join(":", 1, wanted.bhid, wanted.name, me.roleID, me.name));
                    return true;
                case TCPGameServerCmds.CMD_SPR_AGREETOBHMEMBER:
                    // roleID:otherRoleID:bhid:bhName:agreeTo — the leader takes the applicant in
                    var joiner = RoleByID(int.Parse(f[1]));
                    if (mine != null && Member(mine, me.roleID).zhiwu > 0 && joiner != null && Guild(joiner.faction) == null)
                    {
                        mine.members.Add(new GuildMember { roleID = joiner.roleID });
                        joiner.faction = mine.bhid;
                        Player(joiner.roleID)?.Reply(TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL, Proto(Detail(mine)));
                    }
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL:
                    var asked = Guild(int.Parse(f[1]));
                    if (asked != null) conn.Reply(cmd, Proto(Detail(asked)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETBHMEMBERDATALIST:
                    var listed = Guild(int.Parse(f[1]));
                    if (listed != null)
                        conn.Reply(cmd, Proto(listed.members.Select(m => ToMemberData(RoleByID(m.roleID), m, Player(m.roleID) != null)).ToList()));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPDATEBHMEMBERZHIWU:
                {
                    // roleID:bhid:otherRoleID:zhiWu → retCode:bhid:otherRoleID:zhiWu (-1 not the leader, -2 the rank is held)
                    int otherID = int.Parse(f[2]), zhiWu = int.Parse(f[3]);
                    var target = Member(mine, otherID);
                    int ret = Member(mine, me.roleID)?.zhiwu != 1 || target == null ? -1 : zhiWu == 2 && mine.members.Any(m => m.zhiwu == 2) ? -2 : 0;
                    if (ret == 0) target.zhiwu = zhiWu;
                    conn.Reply(cmd, string.Join(":", ret, me.faction, otherID, zhiWu));
                    if (ret == 0 && otherID != me.roleID) Player(otherID)?.Reply(cmd, string.Join(":", ret, me.faction, otherID, zhiWu));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_REMOVEBHMEMBER:
                {
                    // roleID:bhid:otherRoleID:otherRoleName → retCode:bhid:otherRoleID to both
                    int otherID = int.Parse(f[2]);
                    var target = Member(mine, otherID);
                    int ret = Member(mine, me.roleID)?.zhiwu != 1 || target == null || otherID == me.roleID ? -1 : 0;
                    if (ret == 0) Leave(mine, otherID);
                    conn.Reply(cmd, string.Join(":", ret, me.faction, otherID));
                    if (ret == 0) Player(otherID)?.Reply(cmd, string.Join(":", ret, mine.bhid, otherID));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI:
                {
                    // roleID:bhid → retCode:bhid:roleID (-1 the leader must disband)
                    int ret = mine == null || Member(mine, me.roleID).zhiwu == 1 ? -1 : 0;
                    if (ret == 0) Leave(mine, me.roleID);
                    conn.Reply(cmd, string.Join(":", ret, mine?.bhid ?? 0, me.roleID));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_DESTROYBANGHUI:
                    // roleID:bhid → each member online gets retCode:bhid:itsRoleID
                    if (mine == null || Member(mine, me.roleID).zhiwu != 1)
                    {
                        conn.Reply(cmd, string.Join(":", -1, me.faction, me.roleID));
                        return true;
                    }
                    foreach (var m in mine.members.ToList())
                    {
                        Leave(mine, m.roleID);
                        Player(m.roleID)?.Reply(cmd, string.Join(":", 0, mine.bhid, m.roleID));
                    }
                    guilds.Remove(mine);
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPDATEBHBULLETIN:
                    // roleID:bhid:text → retCode (-1 a member without a rank)
                    bool may = Member(mine, me.roleID)?.zhiwu > 0;
                    if (may) mine.bulletin = f[2];
                    conn.Reply(cmd, may ? "0" : "-1");
                    return true;
                case TCPGameServerCmds.CMD_SPR_DONATEBGMONEY:
                {
                    // roleID:bhid:type:count or roleID:bhid:money → retCode:roleID:bhid:guildMoney:donated
                    int count = int.Parse(f[f.Length - 1]);
                    if (mine != null) mine.money += count;
                    conn.Reply(cmd, string.Join(":", mine == null ? -1 : 0, me.roleID, me.faction, mine?.money ?? 0, count));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_UPDATEBHVERIFY:
                    // roleID:bhid:isVerify
                    if (Member(mine, me.roleID)?.zhiwu == 1) mine.verify = int.Parse(f[2]);
                    return true;
            }
            return false;
        }

        void Leave(GuildEntry g, int roleID)
        {
            g.members.RemoveAll(m => m.roleID == roleID);
            var role = RoleByID(roleID);
            if (role != null) role.faction = 0;
        }
    }
}
