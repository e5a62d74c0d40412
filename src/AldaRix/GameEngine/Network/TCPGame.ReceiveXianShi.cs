/*
 * Parses the server's replies for the limited-time activities and the new-role gift, and hands
 * each to the activity view that is current in the zone's XianShiPart. A reply reaches a view only
 * when that view is of the type owning the command; otherwise it is dropped but still counted as
 * handled. Two replies act regardless of the view: the wheel draw stores the role's money first,
 * and the new-step gift goes straight to the zone. Lists inside a field use '|' or ';' for rows
 * and ',' or '#' for columns, and Pairs turns the '|' form into int rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The replies of the limited-time activities and the new-role gift: ':'-separated fields.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// False for a command that is not one of them.
        /// </summary>
        private bool ProcessXianShiCmd(PlayZone zone, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            // n parses the field at index i. A missing index or a non-number throws out of the
            // handler.
            Func<int, int> n = i => int.Parse(fields[i]);
            // With no XianShiPart, part is null, so every type check below fails and every
            // view-bound reply is ignored.
            object part = null == zone.XianShiPart ? null : zone.XianShiPart.Current;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_QUERY_DAZHUANPAN:
                    // residue:already:winners:start:end
                    if (part is HuoDongDaZhuanPan)
                        (part as HuoDongDaZhuanPan).ChouJiangXinXiSync(n(0), n(1), fields[2], fields[3], fields[4]);
                    return true;
                case TCPGameServerCmds.CMD_SPR_DAZHUANPAN_CHOUJIANG:
                    // ok:residue:item(1..8):rate(1..8):already:inRank:userMoney
                    Global.Data.roleData.UserMoney = n(6);
                    // The money from field 6 is already stored above, whatever view is open.
                    // Fields 0 and 5 count as true only when above 0.
                    if (part is HuoDongDaZhuanPan)
                        (part as HuoDongDaZhuanPan).OnGetChouJiangXinXi(n(0) > 0, n(1), n(2), n(3), n(4), n(5) > 0);
                    return true;
                case TCPGameServerCmds.CMD_SPR_DAZHUANPAN_WINNER:
                    // Rejoins all fields with ':' so the view gets the reply text whole, as it was
                    // before the split.
                    if (part is HuoDongDaZhuanPan)
                        (part as HuoDongDaZhuanPan).OnGetWinner(string.Join(":", fields));
                    return true;
                case TCPGameServerCmds.CMD_SPR_XIANSHIHUODONGRENWU:
                    // 58:start:end:toDayConsume:id,state|id,state...
                    if (part is HuangJinZhenPin)
                        (part as HuangJinZhenPin).refreshSetServerDate(fields[1], fields[2], Pairs(fields[4]).ToDictionary(p => p[0], p => p[1]), n(3));
                    return true;
                // The call takes start, end, the ',' states from field 3, then the money from
                // field 2, and the ';' reward rows split on '#'. For example, "1#100#a#b" gives ID
                // 1, MinYuanBao 100, GoodsOne "a" and GoodsTwo "b", with the goods kept as
                // strings.
                case TCPGameServerCmds.CMD_SPR_REXIAOFEI_LEIJICHONGZHI_INFO:
                    // start:end:money:states(',' joined):ID#MinYuanBao#GoodsOne#GoodsTwo;...
                    if (part is OverlayPayPart)
                        (part as OverlayPayPart).InitDataFromServerInfo(fields[0], fields[1], fields[3].Split(',').Select(int.Parse).ToList(), n(2),
                            fields[4].Split(';').Select(t => t.Split('#')).Select(t => new XianShiLeiJiTemplateData { ID = int.Parse(t[0]), MinYuanBao = int.Parse(t[1]), GoodsOne = t[2], GoodsTwo = t[3] }).ToList());
                    return true;
                // Field 0 picks the view: 58 goes to HuangJinZhenPin and 61 to OverlayPayPart,
                // each only when that view is current. Any other type is ignored.
                case TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG:
                    // type:id:state
                    if (part is HuangJinZhenPin && 58 == n(0))
                        (part as HuangJinZhenPin).refreshLiangquData(n(1), n(2));
                    if (part is OverlayPayPart && 61 == n(0))
                        (part as OverlayPayPart).setLingQuData(n(1), n(2));
                    return true;
                // This reply is decoded from the event's payload as a XianShiDuiHuanServerData,
                // not from the text fields.
                case TCPGameServerCmds.CMD_SPR_GET_XIANSHIDUIHUAN:
                    if (part is JiYouDuiHuan)
                        (part as JiYouDuiHuan).setServerDate(Decode<XianShiDuiHuanServerData>(e));
                    return true;
                // A negative result passes nothing on. A result of 0 or more hands over the id and
                // its remaining times.
                case TCPGameServerCmds.CMD_SPR_BUY_XIANSHIDUIHUAN:
                    // result:id:left
                    if (part is JiYouDuiHuan && n(0) >= 0)
                        (part as JiYouDuiHuan).setLeftTimes(n(1), n(2));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_INVERSTMENT:
                    // Field 0 goes on as text, unparsed.
                    if (part is inverstmentplan)
                        (part as inverstmentplan).InitData(fields[0]);
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_INVERSTMENT_AWARD:
                    // id:day:state
                    if (part is inverstmentplan)
                        (part as inverstmentplan).OnGetAward(n(0), n(1), n(2));
                    return true;
                // Each '|' row holds six ints. For example, "7,1,30,2,5,0" gives LogicID 7, ID 1,
                // Condition 30, ItemType 2, ItemCount 5 and IsGet false, because only a last value
                // above 0 counts as taken. The bought flag is likewise true only above 0.
                case TCPGameServerCmds.CMD_SPR_GPOPENACTIVE:
                    // bought:LogicID,ID,Condition,ItemType,ItemCount,IsGet|...
                    if (part is GrowthCapital)
                        (part as GrowthCapital).InitData(n(0) > 0, Pairs(fields[1]).Select(r => new GrowthCapital.GrowthCapitalItemInfo { LogicID = r[0], ID = r[1], Condition = r[2], ItemType = r[3], ItemCount = r[4], IsGet = r[5] > 0 }).ToList());
                    return true;
                case TCPGameServerCmds.CMD_SPR_GPADDTREASURE:
                    // result:LogicID
                    if (part is GrowthCapital && n(0) >= 0)
                        (part as GrowthCapital).OnGetAward(n(1));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT:
                    // result:newStep:stepTime
                    if (n(0) >= 0)
                        zone.OnNewStepGift(n(1), long.Parse(fields[2]));
                    return true;
            }
            // Every command not listed above falls through to false.
            return false;
        }

        /// <summary>
        /// "a,b|c,d" as rows of ints.
        /// </summary>
        private static IEnumerable<int[]> Pairs(string text)
        {
            // Empty rows are dropped, so "1,2||3,4|" yields [1,2] and [3,4], and "" yields no
            // rows. A non-number in any cell throws when the rows are enumerated.
            return text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split(',').Select(int.Parse).ToArray());
        }
    }
}
