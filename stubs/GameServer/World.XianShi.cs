// Stand-in for the game server's limited-time activities: the big wheel (draws left, prizes of the
// data file, winner lines to all), the single and cumulative top-up rewards (from the role's top-up
// amounts), the limited exchange, the investment plan, the growth fund, and the new-role gift steps.
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        readonly System.Random wheelRnd = new System.Random();
        readonly List<string> wheelWinners = new List<string>();
        XianShiEntry X { get { return data.xianShi ?? (data.xianShi = new XianShiEntry()); } }

        int TierState(Role r, int type, int id, bool reached) { return r.claimed.Contains(type + ":" + id) ? 1 : reached ? 0 : 2; }

        /// <summary>The activity requests; false for a command that is not one of them.</summary>
        bool HandleXianShi(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            var r = conn.Role;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_QUERY_DAZHUANPAN:
                    conn.Reply(cmd, string.Join(":", r.wheelLeft, r.wheelDone, string.Join("|", wheelWinners), X.start, X.end));
                    return true;
                case TCPGameServerCmds.CMD_SPR_DAZHUANPAN_CHOUJIANG:
                    // 300 diamonds and a draw left: a prize slot and a multiplier slot, 1..8
                    if (r.wheelLeft <= 0 || r.userMoney < 300) { conn.Reply(cmd, string.Join(":", 0, r.wheelLeft, 0, 0, r.wheelDone, 0, r.userMoney)); return true; }
                    int item = wheelRnd.Next(1, 9), rate = wheelRnd.Next(1, 9);
                    r.wheelLeft--; r.wheelDone++; r.userMoney -= 300;
                    conn.Reply(cmd, string.Join(":", 1, r.wheelLeft, item, rate, r.wheelDone, 0, r.userMoney));
                    wheelWinners.Add(r.name + " " + X.wheelPrizes.ElementAtOrDefault(item - 1) + " x" + rate);
                    foreach (var p in players) p.Reply(TCPGameServerCmds.CMD_SPR_DAZHUANPAN_WINNER, wheelWinners[wheelWinners.Count - 1]);
                    return true;
                case TCPGameServerCmds.CMD_SPR_XIANSHIHUODONGRENWU:
                    // roleID:58:0 → 58:start:end:dayTopUp:id,state|...
                    conn.Reply(cmd, string.Join(":", 58, X.start, X.end, r.todayYuanBao, string.Join("|", X.single.Select(t => t.id + "," + TierState(r, 58, t.id, r.todayYuanBao >= t.need)))));
                    return true;
                case TCPGameServerCmds.CMD_SPR_REXIAOFEI_LEIJICHONGZHI_INFO:
                    conn.Reply(cmd, string.Join(":", X.start, X.end, r.totalTopUp, string.Join(",", X.total.Select(t => TierState(r, 61, t.id, r.totalTopUp >= t.need))),
                        string.Join(";", X.total.Select(t => string.Join("#", t.id, t.need, t.goodsOne, t.goodsTwo)))));
                    return true;
                case TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG:
                {
                    // roleID:type:id → type:id:state (1 taken when reached)
                    int type = int.Parse(f[1]), id = int.Parse(f[2]);
                    var tier = (type == 58 ? X.single : X.total).FirstOrDefault(t => t.id == id);
                    if (tier != null && TierState(r, type, id, (type == 58 ? r.todayYuanBao : r.totalTopUp) >= tier.need) == 0) r.claimed.Add(type + ":" + id);
                    conn.Reply(cmd, string.Join(":", type, id, tier == null ? 2 : TierState(r, type, id, false)));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_GET_XIANSHIDUIHUAN:
                    conn.Reply(cmd, Proto(new XianShiDuiHuanServerData { startTime = X.start, endTime = X.end, GoodsList = X.exchange.Select(e => new XianShiDuiHuanData { id = e.id, PurNum = e.need - r.claimed.Count(c => c == "60:" + e.id) }).ToList() }));
                    return true;
                case TCPGameServerCmds.CMD_SPR_BUY_XIANSHIDUIHUAN:
                {
                    // type:id → result:id:left
                    int id = int.Parse(f[1]);
                    var e = X.exchange.FirstOrDefault(t => t.id == id);
                    int left = e == null ? 0 : e.need - r.claimed.Count(c => c == "60:" + id);
                    if (left > 0) { r.claimed.Add("60:" + id); left--; conn.Reply(cmd, string.Join(":", 0, id, left)); }
                    else conn.Reply(cmd, string.Join(":", -1, id, 0));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_QUERY_INVERSTMENT:
                    conn.Reply(cmd, string.Join("|", X.investment.Select(t => string.Join(",", t.id, t.day, t.count, r.claimed.Contains("inv:" + t.id + ":" + t.day) ? 2 : t.day <= r.investDays ? 1 : 0))));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_INVERSTMENT_AWARD:
                {
                    int id = int.Parse(f[1]), day = int.Parse(f[2]);
                    if (day <= r.investDays && X.investment.Any(t => t.id == id && t.day == day)) r.claimed.Add("inv:" + id + ":" + day);
                    conn.Reply(cmd, string.Join(":", id, day, r.claimed.Contains("inv:" + id + ":" + day) ? 2 : 0));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_GPOPENACTIVE:
                    conn.Reply(cmd, (r.growthBought ? 1 : 0) + ":" + string.Join("|", X.growth.Select(t => string.Join(",", t.id, t.id, t.need, t.itemType, t.count, r.claimed.Contains("gp:" + t.id) ? 1 : 0))));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GPADDTREASURE:
                {
                    int id = int.Parse(f[0]);
                    var t = X.growth.FirstOrDefault(g => g.id == id);
                    bool ok = t != null && r.growthBought && r.level >= t.need % 100 && !r.claimed.Contains("gp:" + id);
                    if (ok) r.claimed.Add("gp:" + id);
                    conn.Reply(cmd, (ok ? 0 : -1) + ":" + id);
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT:
                {
                    // roleID:step → result:newStep:stepTime, once the step's minutes have passed (ms since
                    // 0001-01-01, the client's clock as the ping reply sets it)
                    long now = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
                    int minutes = X.giftMinutes.ElementAtOrDefault(r.newStep);
                    bool ok = r.newStep < X.giftMinutes.Count && now - r.stepTime >= minutes * 60000L;
                    if (ok) { r.newStep++; r.stepTime = now; }
                    conn.Reply(cmd, string.Join(":", ok ? 0 : -1, r.newStep, r.stepTime));
                    return true;
                }
            }
            return false;
        }
    }
}
