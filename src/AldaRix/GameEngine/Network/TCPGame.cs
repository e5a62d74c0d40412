/*
 * Builds and sends client-to-server game requests. Each public method turns its arguments into a
 * colon-separated text command and hands it to tcpClient as one packet tagged with a
 * TCPGameServerCmds id. Every method except the heartbeat sender first returns silently unless
 * Global.Data.PlayGame is set, so calls made outside active play send nothing. CurrentSession
 * supplies the shared state: its RoleID is always the first field of the command, and several
 * guild and territory commands also read roleData.Faction. Packets are drawn from
 * tcpClient.OutPacketPool through TCPOutPacket.MakeTCPOutPacket, and no method here waits for or
 * returns a reply.
 */
using System.Net.Sockets;
using S_Xml = System.Xml;

using ProtoBuf;

using Server.Tools;
using Server.Data;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;

using AldaRix.GameEngine.Logic;
using ProtoBuf.Meta;


namespace AldaRix.GameEngine.Network
{
    public partial class TCPGame
    {
        /// <summary>
        /// Sends only the role id under the battle-info query command, so a session whose RoleID is
        /// 1001 produces the body "1001"; the method returns nothing to the caller.
        /// </summary>
        public void SpriteQureyBattleInfo()
        {
            // This guard is repeated in the senders below: when PlayGame is false the request is
            // dropped rather than queued, so a caller cannot assume it went out.
            if (!Global.Data.PlayGame)
                return;

            // The empty initial value is overwritten on the next line; the body ends up as just
            // the role id rendered as text.
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            // The packet is taken from the client's own pool and tagged with the command id, which
            // is how the receiver tells this body apart from other one-field bodies.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUREY_BATTLE_INFO));
        }
        /// <summary>
        /// Same one-field shape as the battle-info query; only the command id differs, so the
        /// server distinguishes the two requests solely by that id.
        /// </summary>
        public void SpriteQureyDaimonSquareInfo()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUREY_DAIMONSQUARE_INFO));
        }
        /// <summary>
        /// Fields go out in this order: role id, mapCode, fuBenID, huiShou. For example, RoleID
        /// 1001, map 5, fuBenID 3 and huiShou 0 give "1001:5:3:0".
        /// </summary>
        public void SpriteSaoDangFuBen(int mapCode, int fuBenID, int huiShou)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            // All four values are ints, so swapping two arguments at a call site still compiles
            // but changes what each position means in the sent text.
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, mapCode, fuBenID, huiShou);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_XXX_SAODANG_FUBEN));
        }
        /// <summary>
        /// Sends role id, fuBenID and fuBenSeqID. RoleID 1001 entering fuBenID 7 with sequence 42
        /// produces "1001:7:42" under the enter-notify command.
        /// </summary>
        public void SpriteNotifyEnterFuBen(int fuBenID, int fuBenSeqID)
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, fuBenID, fuBenSeqID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_NOTIFY_ENTER_FUBEN));
        }
        /// <summary>
        /// Unlike every other sender here, this method has no PlayGame check, so it sends whenever
        /// it is called, including outside active play.
        /// </summary>
        public void SpriteHeart()
        {
            string strcmd = string.Empty;
            // Three fields: role id, the session's RoleRandToken and the value from
            // TimeManager.GetCorrectLocalTime. The time is read when the string is built, so it
            // reflects when the packet was composed.
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, CurrentSession.RoleRandToken, TimeManager.GetCorrectLocalTime() );

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_HEART));
            // This call runs after SendData and uses the same heartbeat command id, so TCPPing
            // records each heartbeat that reached this point.
            TCPPing.RecordSendCmd((int)TCPGameServerCmds.CMD_SPR_HEART);
        }
        
        /// <summary>
        /// Asks about one instance by fuBenID; RoleID 1001 and fuBenID 3 give "1001:3".
        /// </summary>
        public void SpriteGetFuBenHist(int fuBenID)
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, fuBenID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUERY_FB_HIST));
        }

        /// <summary>
        /// Sends the role id alone under the begin-info query; it has no parameters, so the request
        /// concerns whatever the server associates with this role.
        /// </summary>
        public void SpriteGetFuBenBeginInfo()
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            // The packet is built into a local first and then sent, which has the same effect as
            // the single-expression form used elsewhere.
            TCPOutPacket packet;
            packet = TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUERY_FBBEGININFO);
            tcpClient.SendData(packet);
        }
        /// <summary>
        /// ProcessQureyMonstersNumCmd
        /// </summary>
        public void SpriteGetFuBenMonstersNum()
        {
            // Role id only, under the monsters-number query command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUREY_QUREY_MONSTERSNUM));
        }
        /// <summary>
        /// 发送查找怪物坐标的命令
        /// </summary>
        public void SpriteFindMonsterPosition(int centerX, int centerY, int radiusGridNum)
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            // Center and radius are passed unchanged: centerX 10, centerY 20 and radiusGridNum 3
            // give "1001:10:20:3". The radius is sent as a grid count with no conversion here.
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, centerX, centerY, radiusGridNum);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUREY_MONSTERSPOS));
        }
        
        /// <summary>
        /// The count is sent as given with no local limits, e.g. 5 produces "1001:5".
        /// </summary>
        public void SpriteBatchYinPiao(int yinPiaoNum)
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, yinPiaoNum);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_BATCH_YINPIAO));
        }
        
        /// <summary>
        /// Takes no arguments; the role id alone identifies whom the command targets.
        /// </summary>
        public void SpriteForceToLaoFang()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_FORCE_TO_LAOFANG));
        }

        #region 以下是关系到活动面板的命令

        /// <summary>
        /// 请求服务器发送每日活动记录
        /// </summary>
        public void SpriteGetRoleDailyData()
        {
            // Role id only; this method asks for the daily activity records of the current role.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETROLEDAILYDATA));
        }

        /// <summary>
        /// 请求服务器发送怪物攻城数据字典
        /// </summary>
        public void SpriteGetBossInfoDictData()
        {
            // Role id only, under the boss info dictionary command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBOSSINFODICTDATA));
        }

        /// <summary>
        /// 获取排行数据
        /// </summary>
        /// <param name="paiHangType"></param>
        public void SpriteGetPaiHang(int paiHangType)
        {
            // The ranking type is forwarded as a raw int, e.g. type 2 gives "1001:2"; which
            // rankings exist is decided outside this method.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, paiHangType);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETPAIHANG));
        }

        #endregion 以下是关系到活动面板的命令

        #region 镖车活动

        /// <summary>
        /// 开始镖货
        /// </summary>
        public void SpriteStartYaBiao(int yaBiaoID, int needGoodsID)
        {
            // Sends yaBiaoID and needGoodsID after the role id, e.g. "1001:4:2001". The
            // required-goods id is supplied by the caller rather than looked up here.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, yaBiaoID, needGoodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_STARTYABIAO));
        }
        /// <summary>
        /// 结束镖货
        /// </summary>
        public void SpriteEndYaBiao()
        {
            // Role id only. Together with the start, collect and insure senders below, this sends
            // one step of the escort activity; this file imposes no order on the steps.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_ENDYABIAO));
        }
        /// <summary>
        /// 收镖货
        /// </summary>
        public void SpriteTakeYaBiaoGoods()
        {
            // Role id only, under the collect-escort-goods command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_TAKEYABIAO));
        }
        /// <summary>
        /// 镖车投保
        /// </summary>
        public void SpriteYaBiaoTouBao()
        {
            // Role id only, under the escort insurance command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_YABIAOTOUBAO));
        }

        #endregion

        #region 查询其他玩家的属性信息


        /// <summary>
        /// The requesting role's id comes first and the inspected role's id second, so 1001
        /// inspecting 2002 sends "1001:2002".
        /// </summary>
        public void SpriteGetOtherAttrib2(int otherRoleID)
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, otherRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB2));
        }

        #endregion

        /// <summary>
        /// Role id only, under the find-escort-cart command; no position is sent from the client.
        /// </summary>
        public void SpriteFindBiaoChe()
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_FINDBIAOCHE));
        }

        #region 坐骑进阶命令


        /// <summary>
        /// Names the mount by its database id and the lucky item by goods id, e.g. "1001:55:3001".
        /// </summary>
        public void SpriteAddHorseLucky(int horseDbID, int luckyGoodsID)
        {
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, horseDbID, luckyGoodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_ADDHORSELUCKY));
        }
        #endregion 坐骑进阶命令
        #region

        /// <summary>
        /// 获取充值积分兑换元宝
        /// </summary>
        public void SpriteGetChongZhiJiFen()
        {
            // Role id only; it asks about the recharge points that can be exchanged.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_CHONGZHIJIFEN));
        }
        #endregion
        #region 查询本地图副本完成信息列表

        /// <summary>
        /// 查询本地图副本完成信息列表
        /// </summary>
        public void SpriteGetFuBenHistListData()
        {
            // Role id only, under the per-map instance completion list command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETFUBENHISTLIST));
        }
        /// <summary>
        /// Sends mapCode before fuBenID, so map 5 and fuBenID 3 give "1001:5:3".
        /// </summary>
        public void SpriteQureyFuBenInfo(int mapCode, int fuBenID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, mapCode, fuBenID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUREY_FUBENINFO));
        }
        #endregion
        #region 获取其他玩家的坐骑数据
        /// <summary>
        /// 获取坐骑数据
        /// </summary>
        /// <param name="otherRoleID"></param>
        public void SpriteGetOtherHorsesData(int otherRoleID)
        {
            // Same requester-then-target order as the other-player attribute query, under the
            // other-player mounts command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;

            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, otherRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETOTHERHORSESDATA));
        }
        #endregion
        #region 战盟管理命令

        /// <summary>
        /// 查询战盟列表数据字典
        /// </summary>
        /// <param name="isVerify"></param>
        /// <param name="startIndex"></param>
        /// <param name="num"></param>
        public void SpriteGetBangHuiListData(int isVerify, int startIndex, int num)
        {
            // The last three fields are isVerify, startIndex and num, in that order, so the first
            // 20 entries with isVerify 0 are requested as "1001:0:0:20".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, isVerify, startIndex, num);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBANGHUILIST));
        }

        /// <summary>
        /// 创建战盟
        /// </summary>
        public void SpriteCreateBangHui(string bangHuiName, string bhBulletin)
        {
            // The name and bulletin strings are inserted as-is between colons after the role id,
            // e.g. "1001:Name:Text".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, bangHuiName, bhBulletin);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_CREATEBANGHUI));
        }

        /// <summary>
        /// 查询战盟详细信息
        /// </summary>
        public void SpriteQueryBangHuiDetail(int bhid)
        {
            // The guild id is sent after the role id, e.g. "1001:12", to request that guild's
            // details.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL));
        }

        /// <summary>
        /// 请求更新战盟公告
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="bhBulletinMsg"></param>
        public void SpriteUpdateBangHuiBulletinMsg(int bhid, string bhBulletinMsg)
        {
            // Sends the guild id and then the bulletin text verbatim as the last field.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, bhid, bhBulletinMsg);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_UPDATEBHBULLETIN));
        }

        /// <summary>
        /// 请求战盟成员数据字典
        /// </summary>
        /// <param name="bhid"></param>
        public void SpriteGetBangHuiMemberDataList(int bhid)
        {
            // Asks for the member list of the guild given by bhid; the caller's own guild is not
            // assumed.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBHMEMBERDATALIST));
        }

        /// <summary>
        /// 修改战盟是否允许验证属性
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="isVerify"></param>
        public void SpriteUpdateBHVerify(int bhid, int isVerify)
        {
            // Sends the guild id and the new isVerify flag as an int, e.g. "1001:12:1".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, bhid, isVerify);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_UPDATEBHVERIFY));
        }

        /// <summary>
        /// 申请加入战盟
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="bhName"></param>
        public void SpriteApplyToBHMember(int bhid, string bhName)
        {
            // Sends both the target guild id and its name, so the body is role id, bhid, bhName.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, bhid, bhName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_APPLYTOBHMEMBER));
        }

        /// <summary>
        /// 请求修改战盟是否允许验证属性，受邀方返回验证数据
        /// </summary>
        /// <param name="isVerify"></param>
        public void SpriteBeInvitedByBHVerify(int isVerify)
        {
            // Unlike the other guild setters, no guild id is sent; only the role id and the
            // isVerify value go out.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, isVerify);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_BEINVITEDBYBHVERIFY));
        }

        /// <summary>
        /// 请求委任战盟官员职务
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="otherRoleID"></param>
        /// <param name="zhiWu"></param>
        public void SpriteUpdateBHMemberZhiWu(int bhid, int otherRoleID, int zhiWu)
        {
            // This is the only method in this file that calls Global.SendEvent. It does so after
            // the PlayGame guard and before building the packet, so the event is raised only
            // during play and ahead of the send.
            if (!Global.Data.PlayGame)
                return;

            // 添加服务器事件通知
            Global.SendEvent("704", "委任战盟官员次数");

            string strcmd = string.Empty;
            // Fields are role id, guild id, the appointed role's id and the post as an int, e.g.
            // "1001:12:2002:3".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, bhid, otherRoleID, zhiWu);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_UPDATEBHMEMBERZHIWU));
        }

        /// <summary>
        /// 请求赐给战盟称号
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="otherRoleID"></param>
        /// <param name="chengHao"></param>
        public void SpriteUpdateBHMemberChengHao(int bhid, int otherRoleID, string chengHao)
        {
            // Same layout as the post appointment, but the last field is the title text instead of
            // an int.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, bhid, otherRoleID, chengHao);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_UPDATEBHMEMBERCHENGHAO));
        }

        /// <summary>
        /// 请求邀请加入战盟
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="otherRoleID"></param>
        /// <param name="otherRoleName"></param>
        /// <param name="toVerify"></param>
        public void SpriteAddBHMember(int bhid, int otherRoleID, string otherRoleName, int toVerify)
        {
            // Five fields: role id, guild id, invited role id, invited role name, and toVerify,
            // e.g. "1001:12:2002:Name:0".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", CurrentSession.RoleID, bhid, otherRoleID, otherRoleName, toVerify);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_ADDBHMEMBER));
        }

        /// <summary>
        /// 请求开除战盟成员
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="otherRoleID"></param>
        /// <param name="otherRoleName"></param>
        public void SpriteRemoveBHMember(int bhid, int otherRoleID, string otherRoleName)
        {
            // Sends both the id and the name of the member being removed, after the role id and
            // guild id.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, bhid, otherRoleID, otherRoleName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_REMOVEBHMEMBER));
        }

        /// <summary>
        /// 请求退出战盟
        /// </summary>
        public void SpriteQuitFromBangHui(int bhid)
        {
            // Sends the guild id being left, e.g. "1001:12".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI));
        }

        /// <summary>
        /// 请求解散战盟
        /// </summary>
        public void SpriteDestroyBangHui(int bhid)
        {
            // Same two-field body as quitting, role id and bhid, but under the destroy-guild
            // command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_DESTROYBANGHUI));
        }

        /// <summary>
        /// 受邀加入战盟
        /// </summary>
        /// <param name="otherRoleID"></param>
        /// <param name="bhid"></param>
        /// <param name="bhName"></param>
        /// <param name="agreeTo"></param>
        public void SpriteAgreeToBHMember(int otherRoleID, int bhid, string bhName, int agreeTo)
        {
            // The field order here differs from the other guild commands: the other role's id
            // comes before bhid, giving role id, otherRoleID, bhid, bhName, agreeTo.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", CurrentSession.RoleID, otherRoleID, bhid, bhName, agreeTo);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_AGREETOBHMEMBER));
        }

        /// <summary>
        /// 拒绝战盟成员申请加入
        /// </summary>
        /// <param name="bhid"></param>
        /// <param name="otherRoleID"></param>
        public void SpriteRefuseApplyToBHMember(int bhid, int otherRoleID)
        {
            // Sends the guild id before the applicant's role id, e.g. "1001:12:2002".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, bhid, otherRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_REFUSEAPPLYTOBHMEMBER));
        }

        /// <summary>
        /// 请求获取战盟成员捐献战功历史
        /// </summary>
        /// <param name="bhid"></param>
        public void SpriteGetBangGongHist(int bhid)
        {
            // The guild id is sent explicitly rather than read from the session.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBANGGONGHIST));
        }

        /// <summary>
        /// 捐献战盟铜钱
        /// </summary>
        public void SpriteDonateBGMoney(int type, int count)
        {
            // Unlike the two-argument calls above, the guild id here comes from
            // CurrentSession.roleData.Faction. The body has four fields, e.g. Faction 12, type 1,
            // count 500 give "1001:12:1:500".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, CurrentSession.roleData.Faction, type, count);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_DONATEBGMONEY));
        }
        /// <summary>
        /// 捐献战盟金钱
        /// </summary>
        /// <param name="money1">金钱的个数</param>
        public void SpriteDonateBGMoney(int money1)
        {
            // This overload shares its command id with the four-field version above but sends
            // three fields, role id, Faction and money1, e.g. "1001:12:500".
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, CurrentSession.roleData.Faction, money1);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_DONATEBGMONEY));
        }
        /// <summary>
        /// 捐献战功物品
        /// </summary>
        public void SpriteDonateBGGoods(int goods1Num, int goods2Num, int goods3Num, int goods4Num, int goods5Num)
        {
            // Seven fields: role id, the session's Faction, then the five goods counts in order,
            // e.g. "1001:12:1:0:0:2:0".
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}:{6}", CurrentSession.RoleID, CurrentSession.roleData.Faction, goods1Num, goods2Num, goods3Num, goods4Num, goods5Num);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_DONATEBGGOODS));
        }

        /// <summary>
        /// 获取战盟旗帜的详细属性
        /// </summary>
        /// <param name="bhid"></param>
        public void SpriteGetBangQiInfo(int bhid)
        {
            // Takes the guild id as a parameter, so it can ask about a guild other than the
            // current role's.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBHQIINFO));
        }

        /// <summary>
        /// 请求重命名战盟旗帜
        /// </summary>
        /// <param name="bhQiName"></param>
        public void SpriteRenameBangQi(string bhQiName)
        {
            // The guild comes from the session's Faction and the new name is appended verbatim.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, CurrentSession.roleData.Faction, bhQiName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_RENAMEBHQI));
        }

        /// <summary>
        /// 提升战盟旗帜等级
        /// </summary>
        /// <param name="toLevel"></param>
        public void SpriteUpLevelBangQi(int toLevel)
        {
            // Sends role id, Faction and the target level toLevel, so the caller passes the level
            // wanted, not an increment.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, CurrentSession.roleData.Faction, toLevel);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_UPLEVELBHQI));
        }
        #endregion
        #region 领地管理命令

        /// <summary>
        /// 查询战盟占领的领地列表
        /// </summary>
        /// <param name="bhid"></param>
        public void SpriteGetBHLingDiInfoDictByBHID(int bhid)
        {
            // The guild id is passed in rather than taken from Faction, so any guild's territories
            // can be queried.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, bhid);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBHLINGDIINFODICTBYBHID));
        }

        /// <summary>
        /// 修改领地的过税
        /// </summary>
        /// <param name="lingDiID"></param>
        /// <param name="newLingDiTax"></param>
        public void SpriteSetLingDiTax(int lingDiID, int newLingDiTax)
        {
            // Sends role id, Faction, lingDiID and newLingDiTax, e.g. "1001:12:3:10".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, CurrentSession.roleData.Faction, lingDiID, newLingDiTax);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_SETLINGDITAX));
        }

        /// <summary>
        /// 收税
        /// </summary>
        /// <param name="lingDiID"></param>
        /// <param name="takeTaxMoney"></param>
        public void SpriteTakeTaxMoney(int lingDiID, int takeTaxMoney)
        {
            // Same field layout as setting the tax, with takeTaxMoney as the last field.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, CurrentSession.roleData.Faction, lingDiID, takeTaxMoney);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_TAKETAXMONEY));
        }

        /// <summary>
        /// 获取皇城战盟占领信息列表
        /// </summary>
        public void SpriteGetHuangDiBHInfo()
        {
            // Role id only; no guild or territory id is sent for this query.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETHUANGDIBHINFO));
        }
        #endregion
        #region 活动命令

        /// <summary>
        /// 打开军团祭祀王宫界面
        /// </summary>
        /// <param name="allowAutobuy"></param>
        public void SpriteOpenYangGongBK(bool allowAutobuy)
        {
            // The bool is sent as 1 or 0, since the body carries only text numbers; true gives
            // "1001:1".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, allowAutobuy ? 1 : 0);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_OPENYANGGONGBK));
        }

        /// <summary>
        /// 免费刷新军团祭祀王宫
        /// </summary>
        public void SpriteFreeRefreshYangGongBK()
        {
            // Role id only, under the free refresh command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_FREEREFRESHYANGGONGBK));
        }

        /// <summary>
        /// 点击军团祭祀王宫
        /// </summary>
        /// <param name="bkIndex"></param>
        /// <param name="allowAutobuy"></param>
        public void SpriteClickYangGongBK(int bkIndex, bool allowAutobuy)
        {
            // Sends bkIndex and the auto-buy flag as 1 or 0, e.g. index 2 without auto-buy gives
            // "1001:2:0".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, bkIndex, allowAutobuy ? 1 : 0);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_CLICKYANGGONGBK));
        }

        /// <summary>
        /// 刷新棋子格
        /// </summary>
        public void SpriteRefreshQiZhenGe()
        {
            // Role id only, under the refresh command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_REFRESHQIZHENGE));
        }

        /// <summary>
        /// 购买棋子格物品
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="goodsNum"></param>
        /// <param name="autoUseGold"></param>
        public void SpriteQiZhenGeBuy(int itemID, int goodsNum, bool autoUseGold)
        {
            // The gold flag is converted to 1 or 0, so itemID 7, goodsNum 3 and autoUseGold true
            // give "1001:7:3:1".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, itemID, goodsNum, autoUseGold ? 1 : 0);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QIZHENGEBUY));
        }

        /// <summary>
        /// 查询棋子格历史记录
        /// </summary>
        public void SpriteQueryQiZhenGeHist()
        {
            // Role id only, under the history query command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUERYQIZHENGEHIST));
        }

        #endregion

        #region 经脉命令

        /// <summary>
        /// 快速升级
        /// </summary>
        /// <param name="jingMaiID"></param>
        public void SpriteQuickJingMai(int jingMaiID)
        {
            // Sends the jingMaiID after the role id, e.g. "1001:4".
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, jingMaiID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUICKJINGMAI));
        }

        #endregion


        #region 坐骑强化快速升级

        /// <summary>
        /// 坐骑强化快速升级
        /// </summary>
        /// <param name="horseDbID"></param>
        public void SpriteQuickHorseEnchance(int horseDbID)
        {
            // Names the mount by its database id, e.g. "1001:55", under the quick enhance command.
            if (!Global.Data.PlayGame)
                return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, horseDbID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QUICK_ENCHANCE));
        }
        #endregion



    }
}
