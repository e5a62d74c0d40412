/*
 * Maps the exchange-shop, festival and VIP-daily reply commands to PlayZone callbacks and returns
 * true when one is handled. n parses a field with int.Parse when called. Protobuf replies are
 * decoded with Decode.
 */
using System;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The replies that the exchange shop, the festival window and the VIP panel take: text replies
    /// are ':'-separated fields.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// False for a command that is not one of them.
        /// </summary>
        private bool ProcessJieRiCmd(PlayZone zone, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            Func<int, int> n = i => int.Parse(fields[i]);
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_GET_BINDDIAMOND_EXCHANGEINFO:
                    // itemID:usedToday:itemID:usedToday…
                    zone.OnDuiHuanInfo(fields);
                    return true;
                case TCPGameServerCmds.CMD_SPR_EXCHANGE_MOJING_QIFU:
                    // result:itemID:jingYuan
                    zone.OnDuiHuanExchange(n(0), n(2));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_JIERI_DALIBAO:
                    // state (above 0: claimed)
                    zone.OnJieRiDaLiBao(n(0));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_JIERI_CZKING:
                    zone.OnJieRiCZKing(Decode<JieriCZKingData>(e));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_JIERI_MEIRICZ:
                    // todayYuanBao:claimedID,claimedID…
                    zone.OnJieRiMeiRiChongZhi(n(0), fields[1]);
                    return true;
                case TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD:
                    // result:activityType:extTag
                    zone.OnJieRiAward(n(0), n(1), n(2));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_JIERIQIANGGOU:
                case TCPGameServerCmds.CMD_SPR_BUY_JIERIQIANGGOU:
                    // [result:]goodsID:serverLeft:myLeft…
                    zone.OnJieRiQiangGou(cmd == TCPGameServerCmds.CMD_SPR_GET_JIERIQIANGGOU ? fields : new ArraySegment<string>(fields, 1, fields.Length - 1).ToArray());
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERYVIPDAILY_DATALIST:
                case TCPGameServerCmds.CMD_SPR_FETCHVIPDAILYAWARD:
                    // [result:]claimedID,claimedID…
                    zone.OnVipDailyData(fields[fields.Length - 1]);
                    return true;
            }
            // Returning false lets ProcessCmd try the next handler.
            return false;
        }
    }
}
