// Stand-in for the game server's exchange shop (crystals for goods, daily limits), the festival
// activities (gift pack, daily top-up, top-up king, flash sale) and the VIP daily awards, from the
// data file's "jieRi" entry and the roles' crystals, VIP levels and top-ups. Exchanges, claims and
// purchases live as long as the server runs. Top-ups are the data file's: nothing here takes a payment.
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        const int DaLiBaoType = 9, MeiRiType = 12, CZKingType = 16, VipType = -1;
        readonly Dictionary<int, Dictionary<int, int>> duiHuanUsed = new Dictionary<int, Dictionary<int, int>>();
        readonly HashSet<string> jieRiClaimed = new HashSet<string>();
        readonly Dictionary<string, int> qiangGouBought = new Dictionary<string, int>();

        Dictionary<int, int> DuiHuanUsed(Role r)
        {
            if (!duiHuanUsed.TryGetValue(r.roleID, out var used)) duiHuanUsed[r.roleID] = used = new Dictionary<int, int>();
            return used;
        }

        bool Claimed(Role r, int type, int tag) { return jieRiClaimed.Contains(r.roleID + ":" + type + ":" + tag); }

        /// <summary>The accounts by their festival top-up (the roles' sum), the highest first.</summary>
        List<InputKingPaiHangData> KingRanks()
        {
            return data.accounts.Select(a => new { a, sum = a.roles.Sum(r => r.jieRiYuanBao) }).Where(x => x.sum > 0).OrderByDescending(x => x.sum)
                .Take(data.jieRi.kingPlaces).Select((x, i) =>
                {
                    var top = x.a.roles.OrderByDescending(r => r.level).First();
                    return new InputKingPaiHangData { UserID = x.a.uid, PaiHang = i + 1, MaxLevelRoleZoneID = top.serverID, MaxLevelRoleName = top.name };
                }).ToList();
        }

        int KingRank(Role r)
        {
            var account = data.accounts.First(a => a.roles.Contains(r));
            return KingRanks().FirstOrDefault(k => k.UserID == account.uid)?.PaiHang ?? 0;
        }

        int Bought(Role r, int goodsID) { qiangGouBought.TryGetValue(r.roleID + ":" + goodsID, out int n); return n; }

        int SoldOut(int goodsID) { return qiangGouBought.Where(p => p.Key.EndsWith(":" + goodsID)).Sum(p => p.Value); }

        /// <summary>goodsID:serverLeft:myLeft for each flash-sale goods.</summary>
        string QiangGouText(Role r)
        {
            return string.Join(":", data.jieRi.qiangGou.Select(q => string.Join(":", q.goodsID, q.total - SoldOut(q.goodsID), q.perRole - Bought(r, q.goodsID))));
        }

        string VipClaimedText(Role r) { return string.Join(",", data.jieRi.vipAwards.Where(v => Claimed(r, VipType, v.id)).Select(v => v.id)); }

        void AddGoods(Role r, int goodsID, int count)
        {
            r.goods.Add(new Goods { dbID = AllRoles.SelectMany(x => x.goods).Select(g => g.dbID).DefaultIfEmpty(0).Max() + 1, goodsID = goodsID, count = count });
        }

        /// <summary>The exchange, festival and VIP requests; false for a command that is not one of them.</summary>
        bool HandleJieRi(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            var me = conn.Role;
            var j = data.jieRi;
            bool ok;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_GET_BINDDIAMOND_EXCHANGEINFO:
                    // roleID → itemID:usedToday:itemID:usedToday…
                    conn.Reply(cmd, string.Join(":", DuiHuanUsed(me).SelectMany(p => new[] { p.Key, p.Value })));
                    return true;
                case TCPGameServerCmds.CMD_SPR_EXCHANGE_MOJING_QIFU:
                    // roleID:itemID → result:itemID:jingYuan (-1 no such offer, -2 too few crystals,
                    // -3 today's limit reached, -4 the goods it needs are missing)
                    var offer = j.duiHuan.FirstOrDefault(d => d.id.ToString() == f[1]);
                    DuiHuanUsed(me).TryGetValue(offer?.id ?? 0, out int used);
                    var need = me.goods.FirstOrDefault(g => offer != null && g.goodsID == offer.needGoodsID);
                    int result = offer == null ? -1 : me.jingYuan < offer.moJing ? -2 : offer.dayNum >= 0 && used >= offer.dayNum ? -3 : offer.needGoodsID > 0 && need == null ? -4 : 0;
                    if (result == 0)
                    {
                        me.jingYuan -= offer.moJing;
                        DuiHuanUsed(me)[offer.id] = used + 1;
                        if (need != null && --need.count <= 0) me.goods.Remove(need);
                        AddGoods(me, offer.goodsID, offer.count);
                    }
                    conn.Reply(cmd, string.Join(":", result, f[1], me.jingYuan));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_JIERI_DALIBAO:
                    conn.Reply(cmd, Claimed(me, DaLiBaoType, 0) ? "1" : "0");
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_JIERI_CZKING:
                    conn.Reply(cmd, Proto(new JieriCZKingData { ListPaiHang = KingRanks(), State = Claimed(me, CZKingType, KingRank(me)) ? 1 : 0 }));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_JIERI_MEIRICZ:
                    // roleID → todayYuanBao:claimedID,claimedID…
                    conn.Reply(cmd, me.todayYuanBao + ":" + string.Join(",", j.meiRi.Where(m => Claimed(me, MeiRiType, m.id)).Select(m => m.id)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD:
                    // roleID:type:extTag → result:type:extTag (-1 not reached, or claimed already)
                    int type = int.Parse(f[1]), tag = int.Parse(f[2]);
                    ok = !Claimed(me, type, tag) && (type == DaLiBaoType
                        || type == MeiRiType && me.todayYuanBao >= (j.meiRi.FirstOrDefault(m => m.id == tag)?.need ?? int.MaxValue)
                        || type == CZKingType && tag > 0 && KingRank(me) == tag);
                    if (ok) jieRiClaimed.Add(me.roleID + ":" + type + ":" + tag);
                    conn.Reply(cmd, string.Join(":", ok ? 0 : -1, type, tag));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_JIERIQIANGGOU:
                    // type → goodsID:serverLeft:myLeft…
                    conn.Reply(cmd, QiangGouText(me));
                    return true;
                case TCPGameServerCmds.CMD_SPR_BUY_JIERIQIANGGOU:
                    // type:goodsID → result:goodsID:serverLeft:myLeft… (-1 sold out for the server or the role)
                    var q = j.qiangGou.FirstOrDefault(x => x.goodsID.ToString() == f[1]);
                    ok = q != null && q.total > SoldOut(q.goodsID) && q.perRole > Bought(me, q.goodsID);
                    if (ok)
                    {
                        qiangGouBought[me.roleID + ":" + q.goodsID] = Bought(me, q.goodsID) + 1;
                        AddGoods(me, q.goodsID, 1);
                    }
                    conn.Reply(cmd, (ok ? 0 : -1) + ":" + QiangGouText(me));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERYVIPDAILY_DATALIST:
                    // roleID → claimedID,claimedID…
                    conn.Reply(cmd, VipClaimedText(me));
                    return true;
                case TCPGameServerCmds.CMD_SPR_FETCHVIPDAILYAWARD:
                    // roleID:awardID → result:claimedID,claimedID… (-1 VIP level too low, or claimed already)
                    var v = j.vipAwards.FirstOrDefault(a => a.id.ToString() == f[1]);
                    ok = v != null && me.vipLevel >= v.needVip && !Claimed(me, VipType, v.id);
                    if (ok) jieRiClaimed.Add(me.roleID + ":" + VipType + ":" + v.id);
                    conn.Reply(cmd, (ok ? 0 : -1) + ":" + VipClaimedText(me));
                    return true;
            }
            return false;
        }
    }
}
