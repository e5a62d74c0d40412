// Stand-in for the game server's maps: what stands on them (from the data file), and the moves,
// casts and pick-ups of the roles that play there. Monsters do not move or fight back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;
using ProtoBuf;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        readonly Dictionary<int, MapEntry> maps;
        /// <summary>When the server opened: the activities count their days from it.</summary>
        readonly string KaiFuTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        readonly List<GameTcpServer.Connection> players = new List<GameTcpServer.Connection>();
        readonly List<TeamData> teams = new List<TeamData>();
        int nextTeamID = 1;

        readonly ServerData data;

        public World(ServerData data)
        {
            this.data = data;
            guilds = data.guilds;
            // A copy: kills and pick-ups change the map, not the data file.
            maps = data.maps.ToDictionary(m => m.code, m => System.Text.Json.JsonSerializer.Deserialize<MapEntry>(System.Text.Json.JsonSerializer.Serialize(m)));
        }

        static byte[] Proto<T>(T value)
        {
            var ms = new MemoryStream();
            Serializer.Serialize(ms, value);
            return ms.ToArray();
        }

        public RoleData ToRoleData(Role r)
        {
            var guild = Guild(r.faction);
            return WithTasks(r, new RoleData
            {
                BHName = guild?.name, BHZhiWu = Member(guild, r.roleID)?.zhiwu ?? 0, KaiFuTime = KaiFuTime,
                RoleCommonUseIntPamams = new List<int> { 0, 0, 0, 0, r.jingYuan }, VIPLevel = r.vipLevel,
                FriendDataList = friends.TryGetValue(r.roleID, out var fl) ? fl : null,
                RoleID = r.roleID, RoleName = r.name, MapCode = r.mapCode, Faction = r.faction, PosX = r.posX, PosY = r.posY,
                curStoryId = r.storyID,
                UserMoney = r.userMoney, NewStep = r.newStep, StepTime = r.stepTime,
                Occupation = r.occupation, Level = r.level, LifeV = r.lifeV, MaxLifeV = r.lifeV, MagicV = r.magicV, MaxMagicV = r.magicV,
                SkillDataList = r.skills.Select(id => new SkillData { SkillID = id, SkillLevel = 1, isReal = true }).ToList(),
                GoodsDataList = r.goods.Select(g => new GoodsData { Id = g.dbID, GoodsID = g.goodsID, GCount = g.count, Using = g.worn, Forge_level = g.forge }).ToList(),
                SevenDaysTargetCurrentDay = r.sevenDayDay,
            });
        }

        static MonsterData ToMonsterData(MonsterEntry m)
        {
            return new MonsterData { RoleID = m.id, RoleName = m.name, ExtensionID = m.kind, MonsterLevel = m.level, PosX = m.x, PosY = m.y, LifeV = m.life, MaxLifeV = m.maxLife };
        }

        static string PackText(PackEntry p)
        {
            // owner:ownerName:autoID:packID:x:y:goodsID:num:productTicks:teamID:teamRoleIDs:lucky:excellence:appendPropLev:forgeLevel
            return string.Join(":", -1, "", p.autoID, p.autoID, p.x, p.y, p.goodsID, p.num, 0, 0, "", 0, 0, 0, 0);
        }

        TeamData TeamOf(int roleID) { return teams.FirstOrDefault(t => t.TeamRoles.Any(m => m.RoleID == roleID)); }
        GameTcpServer.Connection Player(int roleID) { return players.FirstOrDefault(p => p.Role.roleID == roleID); }

        void SendTeam(TeamData team, params int[] roleIDs)
        {
            foreach (var id in team.TeamRoles.Select(m => m.RoleID).Concat(roleIDs).Distinct())
                Player(id)?.Reply(TCPGameServerCmds.CMD_SPR_TEAMDATA, Proto(team.TeamRoles.Any(m => m.RoleID == id) ? team : new TeamData()));
        }

        void Join(TeamData team, Role role)
        {
            if (team != null && TeamOf(role.roleID) == null && team.TeamRoles.Count < 5)
                team.TeamRoles.Add(new TeamMemberData { RoleID = role.roleID, RoleName = role.name });
            if (team != null) SendTeam(team);
        }

        /// <summary>The team commands: 1 make a team, 3 invite the other, 4 ask to join the other's team (both
        /// reach the other as a request: 4 an invite, 3 an application), 6 take an application, 7 take an
        /// invite, 5 refuse, 9 leave.</summary>
        void Team(GameTcpServer.Connection conn, int teamCmd, int other)
        {
            var mine = TeamOf(conn.Role.roleID);
            var them = Player(other);
            switch (teamCmd)
            {
                case 1:
                    if (mine != null) break;
                    mine = new TeamData { TeamID = nextTeamID++, LeaderRoleID = conn.Role.roleID };
                    teams.Add(mine);
                    Join(mine, conn.Role);
                    break;
                case 3:
                case 4:
                    them?.Reply(TCPGameServerCmds.CMD_SPR_TEAM, string.Join(":", teamCmd == 3 ? 4 : 3, conn.Role.roleID, conn.Role.name));
                    break;
                case 6:
                    if (them != null) Join(mine, them.Role);
                    break;
                case 7:
                    Join(TeamOf(other), conn.Role);
                    break;
                case 9:
                    if (mine == null) break;
                    mine.TeamRoles.RemoveAll(m => m.RoleID == conn.Role.roleID);
                    if (mine.TeamRoles.Count == 0) teams.Remove(mine);
                    else if (mine.LeaderRoleID == conn.Role.roleID) mine.LeaderRoleID = mine.TeamRoles[0].RoleID;
                    SendTeam(mine, conn.Role.roleID);
                    break;
            }
        }

        /// <summary>After the go-ahead to play: the map's contents to the role, the role to the others there.</summary>
        public void Enter(GameTcpServer.Connection conn)
        {
            MapEntry map;
            lock (this)
            {
                if (!maps.TryGetValue(conn.Role.mapCode, out map)) return;
                foreach (var m in map.monsters.Where(m => m.life > 0))
                    conn.Reply(TCPGameServerCmds.CMD_SYSTEM_MONSTER, Proto(ToMonsterData(m)));
                foreach (var n in map.npcs)
                    conn.Reply(TCPGameServerCmds.CMD_SPR_NEWNPC, Proto(new NPCRole { RoleString = new System.Xml.Linq.XElement("NPC", new System.Xml.Linq.XAttribute("ID", n.id), new System.Xml.Linq.XAttribute("SName", n.name)).ToString(), PosX = n.x, PosY = n.y, MapCode = map.code }));
                foreach (var p in map.goodsPacks)
                    conn.Reply(TCPGameServerCmds.CMD_SPR_NEWGOODSPACK, PackText(p));
                foreach (var other in players.Where(o => o.Role.mapCode == conn.Role.mapCode))
                {
                    conn.Reply(TCPGameServerCmds.CMD_OTHER_ROLE, Proto(ToRoleData(other.Role)));
                    other.Reply(TCPGameServerCmds.CMD_OTHER_ROLE, Proto(ToRoleData(conn.Role)));
                }
                players.Add(conn);
            }
            StoryOnEnter(conn);
        }

        public void Leave(GameTcpServer.Connection conn)
        {
            lock (this)
            {
                if (!players.Remove(conn)) return;
                foreach (var other in players.Where(o => o.Role.mapCode == conn.Role.mapCode))
                    other.Reply(TCPGameServerCmds.CMD_SPR_LEAVE, conn.Role.roleID + ":0");
            }
        }

        /// <summary>The map's requests; false for a command that is not one of them.</summary>
        public bool Handle(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            if (conn.Role == null) return false;
            MapEntry map;
            lock (this)
            {
                if (HandleSocial(conn, cmd, f)) return true;
                if (HandleTasks(conn, cmd, f)) return true;
                if (HandleJieRi(conn, cmd, f)) return true;
                if (HandleSevenDay(conn, cmd, f)) return true;
                if (HandleStory(conn, cmd, f)) return true;
                if (HandleXianShi(conn, cmd, f)) return true;
                maps.TryGetValue(conn.Role.mapCode, out map);
                switch (cmd)
                {
                    case TCPGameServerCmds.CMD_SPR_MOVE2:
                        // roleID:mapCode:fromX:fromY:toX:toY:action:extAction:cost:path
                        conn.Role.posX = int.Parse(f[4]);
                        conn.Role.posY = int.Parse(f[5]);
                        return true;
                    case TCPGameServerCmds.CMD_SPR_STOPMOVE:
                    case TCPGameServerCmds.CMD_SPR_USEGOODS:
                        return true;
                    case TCPGameServerCmds.CMD_SPR_MAGICCODE:
                        // roleID:mapCode:magicCode:direction:x:y:enemyID
                        conn.Reply(cmd, string.Join(":", conn.Role.roleID, conn.Role.mapCode, f[2]));
                        var monster = map?.monsters.FirstOrDefault(m => m.id.ToString() == f[6] && m.life > 0);
                        if (monster == null) return true;
                        int injure = Math.Min(conn.Role.attack, monster.life);
                        monster.life -= injure;
                        // attacker:injured:burst:injure:life:attackerLevel:toHitGridX:toHitGridY
                        conn.Reply(TCPGameServerCmds.CMD_SPR_INJURE, string.Join(":", conn.Role.roleID, monster.id, 0, injure, monster.life, conn.Role.level, 0, 0));
                        if (monster.life <= 0)
                            conn.Reply(TCPGameServerCmds.CMD_SPR_LEAVE, monster.id + ":1");
                        return true;
                    case TCPGameServerCmds.CMD_SPR_GETLINEINFO:
                        // One line a server here: the current one and the list.
                        conn.Reply(cmd, "1:1");
                        return true;
                    case TCPGameServerCmds.CMD_SPR_TEAM:
                        // roleID:teamCmd:extTag1:extTag2
                        Team(conn, int.Parse(f[1]), int.Parse(f[2]));
                        return true;
                    case TCPGameServerCmds.CMD_SPR_NOTIFY_GETGOODSPACK:
                        // The pack in the role's grid cell (100 pixels).
                        var pack = map?.goodsPacks.FirstOrDefault(p => p.x / 100 == conn.Role.posX / 100 && p.y / 100 == conn.Role.posY / 100);
                        if (pack == null) return true;
                        map.goodsPacks.Remove(pack);
                        var owned = conn.Role.goods.FirstOrDefault(g => g.goodsID == pack.goodsID);
                        if (owned == null) conn.Role.goods.Add(owned = new Goods { dbID = conn.Role.goods.Select(g => g.dbID).DefaultIfEmpty(0).Max() + 1, goodsID = pack.goodsID });
                        owned.count += pack.num;
                        conn.Reply(TCPGameServerCmds.CMD_SPR_PICKUPGOODSPACK, pack.autoID + ":" + conn.Role.roleID);
                        conn.Reply(TCPGameServerCmds.CMD_SPR_DELGOODSPACK, pack.autoID + ":" + conn.Role.roleID + ":1");
                        return true;
                }
            }
            return false;
        }
    }
}
