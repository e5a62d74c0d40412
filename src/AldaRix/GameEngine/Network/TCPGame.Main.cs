/*
 * Sends the client's requests to the game server as ':'-joined text commands over one TCPClient,
 * and holds the session that the receiving half fills in. Connect replaces the client and
 * subscribes SocketConnect; a successful connect leads ProcessSocketEvent to call
 * SpriteGetRoleList, the role-list reply sets RoleID and calls InitPlayGame, and the CMD_INIT_GAME
 * and CMD_PLAY_GAME replies finish the entry and set Global.Data.PlayGame. Those three entry
 * requests are not gated, but every Sprite request after them returns without sending while
 * PlayGame is false. Because PlayGame is set only after the CMD_INIT_GAME reply has stored
 * roleData, requests that read Global.Data.roleData.MapCode find it filled.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Tools;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The game server's connection: the session, the game entry and the requests that the other
    /// parts of TCPGame do not hold.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// Replaced by every Connect. SocketConnect handles only events whose sender is the current
        /// value, so events from a replaced client are dropped.
        /// </summary>
        public TCPClient tcpClient = new TCPClient(2);

        /// <summary>
        /// Shared with the receiving half: the CMD_ROLE_LIST reply sets RoleID and the
        /// CMD_PLAY_GAME reply sets RoleRandToken. Most requests put RoleID first in their text.
        /// </summary>
        public Session CurrentSession = new Session();

        /// <summary>
        /// Connects to the game server; once connected, the game entry runs by itself.
        /// </summary>
        public void Connect(string ip, int port)
        {
            // The old client is destroyed and a new one is built rather than reused. Its events
            // still waiting on the main-thread queue fail the sender check in SocketConnect once
            // tcpClient points to the new client.
            tcpClient.Destroy();
            tcpClient = new TCPClient(2);
            // Subscribes before connecting so that the connect result (NetSocketType 0) reaches
            // SocketConnect, which starts the game entry with the role-list request.
            tcpClient.SocketConnect += SocketConnect;
            tcpClient.Connect(ip, port);
        }

        /// <summary>
        /// Passes straight through to Global.StringReplaceAll; SpriteQueryIDByName uses it to strip
        /// ':' from a name.
        /// </summary>
        public string StringReplaceAll(string s, string oldValue, string newValue)
        {
            return Global.StringReplaceAll(s, oldValue, newValue);
        }

        /// <summary>
        /// Builds the packet from the current client's OutPacketPool with the text and the numeric
        /// command ID, then hands it to SendData. It never checks PlayGame; each public caller
        /// decides that.
        /// </summary>
        private void Send(string strcmd, TCPGameServerCmds cmd)
        {
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)cmd));
        }

        /// <summary>
        /// Asks for the account's roles, with the token of the login.
        /// </summary>
        public void SpriteGetRoleList()
        {
            // The four session values go out joined by ':', the separator that replies are split
            // on. For example UserID "u1", UserName "bob", UserToken "t9" and GameServerID "3"
            // give "u1:bob:t9:3". They must be set before the connect result arrives, because this
            // request is sent from ProcessSocketEvent.
            string strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.UserID, CurrentSession.UserName, CurrentSession.UserToken, CurrentSession.GameServerID);
            // Not gated on PlayGame, because it runs during the entry, before that flag is set.
            Send(strcmd, TCPGameServerCmds.CMD_ROLE_LIST);
        }

        /// <summary>
        /// Starts play with the session's role: asks for its data, then for the go-ahead.
        /// </summary>
        public void InitPlayGame()
        {
            // Needs CurrentSession.RoleID, which the CMD_ROLE_LIST handler sets just before
            // calling this. It is not gated on PlayGame, which only becomes true once the
            // CMD_PLAY_GAME reply arrives.
            string strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.UserID, CurrentSession.RoleID);
            Send(strcmd, TCPGameServerCmds.CMD_INIT_GAME);
        }

        public void SpriteAddFriend(int dbID, string otherName, int friendType)
        {
            // The same guard opens every gameplay request below: before the CMD_PLAY_GAME reply
            // sets PlayGame, the call returns and the request is dropped, not kept to send later.
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, dbID, otherName, friendType), TCPGameServerCmds.CMD_SPR_ADD_FRIEND);
        }

        public void SpriteChangeAngleCmd(int direction, double yAngle)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, direction, yAngle), TCPGameServerCmds.CMD_SPR_CHANGEANGLE);
        }

        /// <summary>
        /// Takes the role ID as a parameter instead of using CurrentSession.RoleID, so the caller
        /// picks whose position goes in the text.
        /// </summary>
        public void SpriteChangePos(int roleID, int mapCode, int x, int y, int direction)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", roleID, mapCode, x, y, direction), TCPGameServerCmds.CMD_SPR_CHANGEPOS);
        }

        /// <summary>
        /// flag 2 takes the doubled reward, 0 the plain one.
        /// </summary>
        public void SpriteCompleteTask(int npcID, int taskID, int dbID, int flag)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", CurrentSession.RoleID, npcID, taskID, dbID, flag), TCPGameServerCmds.CMD_SPR_COMPLETE_TASK);
        }

        public void SpriteGetActivityAwardCmd(int activityType, int extTag)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, activityType, extTag), TCPGameServerCmds.CMD_SPR_GETACTIVITYAWARD);
        }

        public void SpriteGetBindDiamondExchangeInfoCmd()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_GET_BINDDIAMOND_EXCHANGEINFO);
        }

        public void SpriteGetExchangeMoJingAndQiFuCmd(int itemID)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, itemID), TCPGameServerCmds.CMD_SPR_EXCHANGE_MOJING_QIFU);
        }

        public void SpriteGetHuodongTipsInfoCmd(int huodongID)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, huodongID), TCPGameServerCmds.CMD_SPR_GET_HUODONGTIPSINFO);
        }

        public void SpriteGetJingLingZhaoHuanJiFen()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_GET_JINGLINGZHAOHUAN_JIFEN);
        }

        public void SpriteGetKaifuHuoDongInfoCmd(int activityType)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, activityType), TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO);
        }

        public void SpriteGetOtherAttrib(int otherRoleID)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, otherRoleID), TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB);
        }

        public void SpriteGetQirimubiaoInfoCmd(int day)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, day), TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO);
        }

        public void SpriteGetQirimubiaolingquAwardInfoCmd(int id)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, id), TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_AWARD);
        }

        public void SpriteGetZaJinDanJiFen()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_GET_ZAJINDAN_JIFEN);
        }

        /// <summary>
        /// When extTag is left out, the text ends in "-1". For example SpriteGoodsExchange(55, 1)
        /// with RoleID 10 sends "10:55:1:-1".
        /// </summary>
        public void SpriteGoodsExchange(int otherRoleID, int exchangeType, int extTag = -1)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, otherRoleID, exchangeType, extTag), TCPGameServerCmds.CMD_SPR_GOODSEXCHANGE);
        }

        public void SpriteMendEquipment(int goodsDbID)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, goodsDbID), TCPGameServerCmds.CMD_SPR_MENDEQUIPMENT);
        }

        public void SpriteModGoods(int modType, int dbID, int goodsID, int isUsing, int site, int gcount, int bagIndex)
        {
            if (!Global.Data.PlayGame)
                return;
            // The server reads these eight values by position, so they must keep this order:
            // roleID, modType, dbID, goodsID, isUsing, site, gcount, bagIndex.
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}", CurrentSession.RoleID, modType, dbID, goodsID, isUsing, site, gcount, bagIndex), TCPGameServerCmds.CMD_SPR_MOD_GOODS);
        }

        /// <summary>
        /// Casts the skill in the direction toward the point, at the enemy when one is there (-1 when not).
        /// </summary>
        public void SpriteMagicCode(int magicCode, int direction, AldaRix.Drawing.Point target, int enemyID)
        {
            if (!Global.Data.PlayGame)
                return;
            // MapCode comes from Global.Data.roleData, the role data decoded from the
            // CMD_INIT_GAME reply. The target point is sent as two fields, X then Y.
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}:{6}", CurrentSession.RoleID, Global.Data.roleData.MapCode, magicCode, direction, target.X, target.Y, enemyID), TCPGameServerCmds.CMD_SPR_MAGICCODE);
        }

        /// <summary>
        /// Like SpriteChangePos, this takes the mover's roleID from the caller. The map code comes
        /// from the stored role data.
        /// </summary>
        public void SpriteMoveTo2(int roleID, AldaRix.Drawing.Point from, AldaRix.Drawing.Point to, int action, int extAction, int moveCost, string pathString)
        {
            if (!Global.Data.PlayGame)
                return;
            // pathString goes last, as the tenth field, after the two points, the two actions and
            // the move cost.
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}", roleID, Global.Data.roleData.MapCode, from.X, from.Y, to.X, to.Y, action, extAction, moveCost, pathString), TCPGameServerCmds.CMD_SPR_MOVE2);
        }

        /// <summary>
        /// Uses the goods of the bag that has this DB ID.
        /// </summary>
        public void SpriteUseGoods(int dbID, int goodsID)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, dbID, goodsID), TCPGameServerCmds.CMD_SPR_USEGOODS);
        }

        public void SpriteNewTask(int npcID, int taskID)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, npcID, taskID), TCPGameServerCmds.CMD_SPR_NEWTASK);
        }

        public void SpriteNotifyGetGoodsPack()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_NOTIFY_GETGOODSPACK);
        }

        /// <summary>
        /// queryType says what the found ID is for (PlayZoneQueryRoleID); the reply brings it back.
        /// </summary>
        public void SpriteQueryIDByName(string roleName, int queryType)
        {
            if (!Global.Data.PlayGame)
                return;
            // Takes out every ':' so that the name stays one field of the request. For example
            // "ab:c" is sent as "abc".
            roleName = StringReplaceAll(roleName, ":", string.Empty);
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, roleName, queryType), TCPGameServerCmds.CMD_SPR_QUERYIDBYNAME);
        }

        public void SpriteQueryJieriCZKing()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_QUERY_JIERI_CZKING);
        }

        public void SpriteQueryJieriDaLiBao()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_QUERY_JIERI_DALIBAO);
        }

        public void SpriteQueryStarConstelltionInfoCmd()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_QUERY_STARCONSTELLATION_INFO);
        }

        public void SpriteReXiaoFLeiJiChongZhiInfo(int activityType)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, activityType), TCPGameServerCmds.CMD_SPR_REXIAOFEI_LEIJICHONGZHI_INFO);
        }

        public void SpriteStartMeditateCmd(int status)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, status), TCPGameServerCmds.CMD_SPR_START_MEDITATE);
        }

        public void SpriteStopMove(int storyboardID)
        {
            if (!Global.Data.PlayGame)
                return;
            // Sends RoleID, the current map code from the stored role data, and the storyboard ID,
            // in that order.
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, Global.Data.roleData.MapCode, storyboardID), TCPGameServerCmds.CMD_SPR_STOPMOVE);
        }

        public void SpriteTeam(int teamCmd, int extTag1, int extTag2 = 0)
        {
            if (!Global.Data.PlayGame)
                return;
            // extTag2 defaults to 0, so SpriteTeam(3, 77) with RoleID 10 sends "10:3:77:0".
            Send(StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, teamCmd, extTag1, extTag2), TCPGameServerCmds.CMD_SPR_TEAM);
        }

        public void SpriteUpdateGetThingFlagCmd(int flag)
        {
            if (!Global.Data.PlayGame)
                return;
            // The flag goes out as given, after RoleID.
            Send(StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, flag), TCPGameServerCmds.CMD_SPR_UPDATE_GETTHING_FLAG);
        }
    }
}
