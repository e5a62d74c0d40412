// Stand-in for the game server's seven-day goals (each goal's state from the role's progress and
// claims), the closed-beta rewards (activity 52 login, 53 level: claimable once the role logged
// in / reached the level) and the role's star holes. Claims live as long as the server runs.
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;

namespace GameServer
{
    public partial class World
    {
        /// <summary>0 not met, 2 to claim, 1 claimed.</summary>
        static int GoalState(Role r, SevenDayGoal g)
        {
            return r.sevenDayClaimed.Contains(g.id) ? 1 : r.sevenDayProgress.GetValueOrDefault(g.id.ToString()) >= g.target ? 2 : 0;
        }

        static int FengceState(Role r, FengceEntry a)
        {
            return r.fengceClaimed.Contains(a.activity) ? 1 : r.level >= a.level ? 2 : 0;
        }

        /// <summary>The seven-day and closed-beta requests; false for a command that is not one of them.</summary>
        bool HandleSevenDay(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            var me = conn.Role;
            FengceEntry fengce = f.Length > 1 ? data.fengce.FirstOrDefault(a => a.activity.ToString() == f[1]) : null;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO:
                    // roleID:day → goalID,state,progress for every goal
                    conn.Reply(cmd, string.Join(":", data.sevenDayGoals.Select(g => string.Join(",", g.id, GoalState(me, g), me.sevenDayProgress.GetValueOrDefault(g.id.ToString())))));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_AWARD:
                    // roleID:goalID → retCode:goalID (0 claimed, -1 not claimable)
                    var goal = data.sevenDayGoals.FirstOrDefault(g => g.id.ToString() == f[1]);
                    bool ok = goal != null && GoalState(me, goal) == 2;
                    if (ok) me.sevenDayClaimed.Add(goal.id);
                    conn.Reply(cmd, (ok ? 0 : -1) + ":" + f[1]);
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO:
                    // roleID:activity → activity:state:condition:award:startTime:endTime
                    if (fengce == null) return false;
                    conn.Reply(cmd, string.Join(":", fengce.activity, FengceState(me, fengce), fengce.condition, fengce.award, fengce.start, fengce.end));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETACTIVITYAWARD:
                    // roleID:activity:ext → activity:state (1 claimed now, 0 not met or claimed before)
                    if (fengce == null) return false;
                    bool can = FengceState(me, fengce) == 2;
                    if (can) me.fengceClaimed.Add(fengce.activity);
                    conn.Reply(cmd, fengce.activity + ":" + (can ? 1 : 0));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_STARCONSTELLATION_INFO:
                    // roleID → starID,level for each star
                    conn.Reply(cmd, string.Join(":", me.stars.Select(s => s.Key + "," + s.Value)));
                    return true;
            }
            return false;
        }
    }
}
