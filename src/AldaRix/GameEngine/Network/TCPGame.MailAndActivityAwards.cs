/*
 * Sends requests to the game server over TCP, with each public method acting as a thin wrapper
 * around a single TCPGameServerCmds code. Every method first checks Global.Data.PlayGame and
 * returns immediately if it is false. Otherwise it joins its arguments into a colon-separated text
 * payload with StringUtil.substitute, usually putting CurrentSession.RoleID first. It then sends
 * the payload as one packet built from tcpClient.OutPacketPool. No method returns a value or reads
 * a reply. SpriteTaskTransport is the only method that also writes Global state and consults
 * PlayZone, and it can end without sending anything.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;

namespace AldaRix.GameEngine.Network
{
    public partial class TCPGame
    {
        //精彩活动

        public void SpriteQuickEquipEnchance(int goodsDbID)
        {
            // The guard drops the request silently when the client is not in play: nothing is
            // queued or retried. A caller that needs the action must call again once play has
            // started. Every method below opens with this same check.
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            // Placeholders are filled in order, so role 1001 and goods DB ID 55 give the payload
            // "1001:55".
            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, goodsDbID);

            // The packet is taken from tcpClient.OutPacketPool and handed straight to SendData.
            // The enum value is cast to int because MakeTCPOutPacket receives the command as a
            // numeric code alongside the text payload.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_QUICKENHANCE));
        }
        /// <summary>
        /// Builds the same role-plus-goods payload as SpriteQuickEquipEnchance, so only the command
        /// code tells the two requests apart on the wire.
        /// </summary>
        public void SpriteQuickEquipForge(int goodsDbID)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, goodsDbID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_QUICKFORGE));
        }
        /// <summary>
        /// Puts the caller's own role ID first and the queried huangDiRoleID second, for example
        /// "1001:2002".
        /// </summary>
        public void SpriteGetHuangDiRoleData(int huangDiRoleID)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, huangDiRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_QUERYSINGLEHUANGDIROLE));
        }
        /// <summary>
        /// Sends three fields: the caller's role ID, then otherRoleID, then otherRoleName, for
        /// example "1001:2002:Name". Five methods here share this exact shape, so an argument
        /// mix-up between them is not caught by the compiler.
        /// </summary>
        public void SpriteAddHuangFei(int otherRoleID, string otherRoleName)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, otherRoleID, otherRoleName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_ADDHUANGFEI));
        }
        /// <summary>
        /// Uses the same fields and order as SpriteAddHuangFei; only CMD_SPR_REMOVEHUANGFEI
        /// differs. The same arguments must therefore reach the right method.
        /// </summary>
        public void SpriteRemoveHuangFei(int otherRoleID, string otherRoleName)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, otherRoleID, otherRoleName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_REMOVEHUANGFEI));
        }
        /// <summary>
        /// Takes no arguments; the single field is the logged-in role's ID, so the request always
        /// concerns the current session's role.
        /// </summary>
        public void SpriteGetHuangFeiDataList()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_HUANGFEI_DATALIST));
        }
        /// <summary>
        /// Uses the role, target-ID and target-name shape shared with the methods above, sent under
        /// CMD_SPR_SENDTO_LAOFANG.
        /// </summary>
        public void SpriteSendToLaoFang(int otherRoleID, string otherRoleName)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, otherRoleID, otherRoleName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_SENDTO_LAOFANG));
        }
        /// <summary>
        /// Mirrors SpriteSendToLaoFang field for field; the server distinguishes the two only by
        /// CMD_SPR_TAKEOUT_LAOFANG.
        /// </summary>
        public void SpriteTakeOutLaoFang(int otherRoleID, string otherRoleName)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, otherRoleID, otherRoleName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_TAKEOUT_LAOFANG));
        }
        /// <summary>
        /// Uses the same three-field target shape again, sent under CMD_SPR_BANCHAT_WORLDMAP. Both
        /// the target ID and the name travel together, so both must be supplied.
        /// </summary>
        public void SpriteBanChatToWorldMap(int otherRoleID, string otherRoleName)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, otherRoleID, otherRoleName);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_BANCHAT_WORLDMAP));
        }

        /// <summary>
        /// Sends a bare role-ID request under CMD_SPR_GET_LINGDIMAPINFO; the payload carries no map
        /// code or other selector.
        /// </summary>
        public void SpriteGetLingDiMapInfoData()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_LINGDIMAPINFO));
        }

        /// <summary>
        /// Matches SpriteGetLingDiMapInfoData exactly, differing only in the command code
        /// CMD_SPR_GET_HUANGCHENGMAPINFO.
        /// </summary>
        public void SpriteGetHuangChengMapInfoData()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_HUANGCHENGMAPINFO));
        }

        /// <summary>
        /// Sends five fields in this fixed order: role ID, huangDiRoleID, huangDiRoleName, randNum,
        /// agreeState. Three of the parameters are ints, so swapping randNum and agreeState still
        /// compiles but sends them in each other's places.
        /// </summary>
        public void SpriteAgreeAddHuangFei(int huangDiRoleID, string huangDiRoleName, int randNum, int agreeState)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            // With role 1001, emperor 2002, name "N", randNum 7 and agreeState 1, the payload is
            // "1001:2002:N:7:1".
            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}:{3}:{4}",
                CurrentSession.RoleID, huangDiRoleID, huangDiRoleName, randNum, agreeState);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_AGREEADD_HUANGFEI));
        }


        /// <summary>
        /// Asks the server to move the role to a point on a map. It may first record a local go-to
        /// target, and it lets PlayZone cancel the request before anything is sent.
        /// </summary>
        public void SpriteTaskTransport(int mapCode, int toPosX, int toPosY, int useChuanSongJuan = 0, int chuanSongType = 0)
        {
            if (!Global.Data.PlayGame)
                return;

            // Only a positive chuanSongType writes the target point and isImmediately_To into
            // Global. With the default of 0, Global is left untouched.
            if (chuanSongType > 0)
            {
                // This runs before the OnPreChangeMap check, so the flag and PosTarget_Goto stay
                // set even when that check ends the method without sending.
                Global.isImmediately_To = true;
                Global.PosTarget_Goto = new Drawing.Point(toPosX, toPosY);
            }
            // When OnPreChangeMap(mapCode, 0) returns true, the method returns here and no packet
            // is sent. Any Global values written just above remain in place.
            if (PlayZone.OnPreChangeMap(mapCode, 0))
                return;
            string strcmd = string.Empty;

            // Sends six fields. With the defaults, a call like SpriteTaskTransport(3, 100, 200)
            // from role 1001 sends "1001:3:100:200:0:0".
            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}:{3}:{4}:{5}",
                CurrentSession.RoleID, mapCode, toPosX, toPosY, useChuanSongJuan, chuanSongType);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_TASK_TRANSPORT));
        }

        /// <summary>
        /// Unlike SpriteTaskTransport, this sends no map or coordinates, skips the PlayZone check
        /// and writes no Global state. It sends only the role ID and taskID.
        /// </summary>
        public void SpriteTaskTransport2(int taskID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, taskID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_TASK_TRANSPORT2));
        }


        /// <summary>
        /// doWork is sent as an int after the role ID; the method itself places no limit on its
        /// value.
        /// </summary>
        public void SpriteLingLiGuanZhu(int doWork)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, doWork);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_LINGLIGUANZHU));
        }


        /// <summary>
        /// Uses the roleID argument instead of CurrentSession.RoleID, so the caller chooses which
        /// role the goods lookup names.
        /// </summary>
        public void SpriteGetGoodsByDbID(int roleID, int goodsDbID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                roleID, goodsDbID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GETGOODSBYDBID));
        }


        /// <summary>
        /// Also takes roleID from the caller rather than the session; the payload is roleID
        /// followed by taskID.
        /// </summary>
        public void SpriteQuickCompleteTaskByID(int roleID, int taskID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                roleID, taskID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_QUICKCOMPLETETASK));
        }

        /// <summary>
        /// Sends the caller-supplied roleID as the only field.
        /// </summary>
        public void SpriteQueryChongZhiMoney(int roleID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                roleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_QUERYCHONGZHIMONEY));
        }

        /// <summary>
        /// Sends only the supplied roleID under CMD_SPR_GETFIRSTCHONGZHIDALI.
        /// </summary>
        public void SpriteGetFirstChongZhiDaLi(int roleID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                roleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GETFIRSTCHONGZHIDALI));
        }

        /// <summary>
        /// Sends three fields: roleID, activityType, btnIndex. For example, 1001, 2 and 0 give
        /// "1001:2:0".
        /// </summary>
        public void SpriteGetDayChongZhiDaLi(int roleID, int activityType, int btnIndex)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;
            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                roleID, activityType, btnIndex);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                                   tcpClient.OutPacketPool, strcmd,
                                   (int)TCPGameServerCmds.CMD_SPR_GETDAYCHONGZHIDALI));
        }

        /// <summary>
        /// Requests the mail list for the given roleID, which is the only field in the payload.
        /// </summary>
        public void SpriteGetUserMailList(int roleID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                roleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GETUSERMAILLIST));
        }

        /// <summary>
        /// This is one of four shop queries that send only the type, with no role ID in the
        /// payload.
        /// </summary>
        public void SpriteGetJieRiQiangGouData(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                type);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_JIERIQIANGGOU));
        }

        /// <summary>
        /// The payload is type then goodsID, with no role field, for example "1:300".
        /// </summary>
        public void SpritJieRiQiangGouBuy(int type,int goodsID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                type, goodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_BUY_JIERIQIANGGOU));
        }

        /// <summary>
        /// Has the same single-field shape as SpriteGetJieRiQiangGouData, sent under
        /// CMD_SPR_GET_XIANSHIQIANGGOU.
        /// </summary>
        public void SpriteGetXianShiQiangGouData(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                type);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_XIANSHIQIANGGOU));
        }

        /// <summary>
        /// Uses the type:goodsID payload, as in SpritJieRiQiangGouBuy, under
        /// CMD_SPR_BUY_XIANSHIQIANGGOU.
        /// </summary>
        public void SpriteXianShiQiangGouBuy(int type, int goodsID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                type, goodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_BUY_XIANSHIQIANGGOU));
        }

        /// <summary>
        /// Sends role ID and type, with a literal 0 as the third field. For type 4 from role 1001
        /// the payload is "1001:4:0".
        /// </summary>
        public void SpriteReXiaoFanLiInfo(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, type,0);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_XIANSHIHUODONGRENWU));
        }

        /// <summary>
        /// Keeps the same three-field order as SpriteReXiaoFanLiInfo, but puts the caller's id
        /// where that method sends 0, and uses a different command.
        /// </summary>
        public void SpriteXianShiHuoDongLingQu(int type,int id)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, type, id);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_LINGQUXIANSHIHUODONG));
        }

        /// <summary>
        /// Sends type alone, under CMD_SPR_GET_JIERIDUIHUAN.
        /// </summary>
        public void SpriteGetJieRiDuiHuan(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                type);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_JIERIDUIHUAN));
        }

        /// <summary>
        /// Sends type and goodsID with no role ID, matching the other shop purchase methods here.
        /// </summary>
        public void SpriteBuyJieRiDuiHuan(int type, int goodsID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                type, goodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_BUY_JIERIDUIHUAN));
        }

        /// <summary>
        /// Sends type alone, under CMD_SPR_GET_XIANSHIDUIHUAN.
        /// </summary>
        public void SpriteGetXianShiDuiHuan(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                type);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GET_XIANSHIDUIHUAN));
        }

        /// <summary>
        /// Sends type and goodsID under CMD_SPR_BUY_XIANSHIDUIHUAN.
        /// </summary>
        public void SpriteBuyXianShiDuiHuan(int type, int goodsID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                type, goodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_BUY_XIANSHIDUIHUAN));
        }

        /// <summary>
        /// The payload is roleID then mailID, both taken from the caller.
        /// </summary>
        public void SpriteGetUserMailData(int roleID, int mailID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                roleID, mailID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GETUSERMAILDATA));
        }

        /// <summary>
        /// Uses the same roleID:mailID payload as SpriteGetUserMailData; only the command code
        /// differs.
        /// </summary>
        public void SpriteFetchMailGoods(int roleID, int mailID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                roleID, mailID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_FETCH_MAILGOODS));
        }

        /// <summary>
        /// strMailID is inserted as a string exactly as passed, so the caller decides its content
        /// and layout.
        /// </summary>
        public void GetAllMallGoods(int nRoleID, string strMailID)
        {
            if ( !Global.Data.PlayGame )
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                nRoleID, strMailID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_TCP_GET_ALL_MAIL_GOODS));
        }

        /// <summary>
        /// mailIDs is placed in the second field exactly as given; how several IDs are laid out
        /// inside it is up to the caller.
        /// </summary>
        public void SpriteDeleteUserMail(int roleID, string mailIDs)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                roleID, mailIDs);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_DELETEUSERMAIL));
        }

        /// <summary>
        /// Sends only the supplied roleID, under CMD_SPR_GETUSERMAIL_SENDCODE.
        /// </summary>
        public void SpriteGetMailSendCode(int roleID)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                roleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_GETUSERMAIL_SENDCODE));
        }

        /// <summary>
        /// Builds no payload: the strcmd argument goes onto the packet exactly as given. The caller
        /// must therefore assemble every field, including any role ID, before calling.
        /// </summary>
        public void SpriteSendUserMail(int roleID, string strcmd)
        {
            if (!Global.Data.PlayGame)
                return;

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                tcpClient.OutPacketPool, strcmd,
                (int)
                TCPGameServerCmds.CMD_SPR_SENDUSERMAIL));
        }

        /// <summary>
        /// Sends three fields: session role ID, mallID and goodsNum, for example "1001:12:3".
        /// </summary>
        public void SpriteMallZhenQiBuy(int mallID, int goodsNum)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, mallID, goodsNum);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_MALL_ZHENQIBUY));
        }

        /// <summary>
        /// Uses the same role:type:0 shape as SpriteReXiaoFanLiInfo, but sends it under
        /// CMD_SPR_GAIN_ACTIVITY_INFO.
        /// </summary>
        public void gainActivityInfoDate(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID,type,0);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_GAIN_ACTIVITY_INFO));
        }

        /// <summary>
        /// Sends the session role ID as the only field.
        /// </summary>
        public void getSystemOptionDate()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_GETSYSTEMOPTION));
        }

        /// <summary>
        /// This is one of several parameterless queries that send just the session role ID.
        /// </summary>
        public void SpriteQueryInputFanLi()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYINPUTFANLI));
        }

        /// <summary>
        /// Has the same single-field payload as SpriteQueryInputFanLi, under
        /// CMD_SPR_QUERYINPUTSONGLI.
        /// </summary>
        public void SpriteQueryInputSongLi()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYINPUTSONGLI));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_QUERYINPUTKING.
        /// </summary>
        public void SpriteQueryInputKing()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYINPUTKING));
        }


        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_QUERYLEVELKING.
        /// </summary>
        public void SpriteQueryLevelKing()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYLEVELKING));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_QUERYEQUIPKING.
        /// </summary>
        public void SpriteQueryEquipKing()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYEQUIPKING));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_QUERYHORSEKING.
        /// </summary>
        public void SpriteQueryHorseKing()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYHORSEKING));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_QUERYJINGMAIKING.
        /// </summary>
        public void SpriteQueryJingMaiKing()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYJINGMAIKING));
        }

        /// <summary>
        /// The payload is the session role ID then activityType, for example "1001:6".
        /// </summary>
        public void SpriteQueryAwardHistory(int activityType)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, activityType);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYAWARDHISTORY));
        }

        /// <summary>
        /// extTag defaults to 0, so SpriteFetchActivityAward(6) from role 1001 sends "1001:6:0".
        /// </summary>
        public void SpriteFetchActivityAward(int activityType, int extTag = 0)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, activityType, extTag);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_FETCHACTIVITYAWARD));
        }

        /// <summary>
        /// Sends only the session role ID, but writes a debug log line just before the send.
        /// </summary>
        public void SpriteQueryNewZoneLevelKing() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);
            // The log writes the numeric command code and does not change the packet, so removing
            // it does not affect what is sent.
            GCDDebug.Log("TCPGameServerCmds.CMD_SPR_QUERYUPLEVELMADMAN:" + (int)TCPGameServerCmds.CMD_SPR_QUERYUPLEVELMADMAN);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYUPLEVELMADMAN));
        }

        /// <summary>
        /// Sends session role ID plus the constant 36 under CMD_SPR_NEW_QUERYAWARDHISTORY.
        /// </summary>
        public void SpriteQueryNewZoneBossKing() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            // Four methods share this command, and the literal second field is the only thing
            // separating their requests. Changing the constant changes what the server is asked
            // for.
            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID,36);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_NEW_QUERYAWARDHISTORY));
        }

        /// <summary>
        /// Uses the same command as SpriteQueryNewZoneBossKing, with 34 as the second field.
        /// </summary>
        public void SpriteQueryNewZoneChongZhiKing() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID,34);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                                tcpClient.OutPacketPool, strcmd,
                                (int)TCPGameServerCmds.CMD_SPR_NEW_QUERYAWARDHISTORY));
        }

        /// <summary>
        /// Uses the same command with 35 as the second field, for example "1001:35".
        /// </summary>
        public void SpriteQueryNewZoneXiaoFeiKing() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID,35);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                                tcpClient.OutPacketPool, strcmd,
                                (int)TCPGameServerCmds.CMD_SPR_NEW_QUERYAWARDHISTORY));
        }

        /// <summary>
        /// Uses the same command with 37 as the second field.
        /// </summary>
        public void SpriteQueryNewZoneFanLiKing() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID,37);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                                tcpClient.OutPacketPool, strcmd,
                                (int)TCPGameServerCmds.CMD_SPR_NEW_QUERYAWARDHISTORY));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_UPLEVELGIFT_FLAGLIST.
        /// </summary>
        public void SpriteQueryUpLevelGiftFlagList() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                                tcpClient.OutPacketPool, strcmd,
                                (int)TCPGameServerCmds.CMD_SPR_UPLEVELGIFT_FLAGLIST));
        }

        /// <summary>
        /// Sends the session role ID then ID under CMD_SPR_UPLEVELGIFT_AWARD, a different command
        /// from the flag-list query above.
        /// </summary>
        public void SpriteGetUpLevelGiftFlagList(int ID) {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID,ID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                                tcpClient.OutPacketPool, strcmd,
                                (int)TCPGameServerCmds.CMD_SPR_UPLEVELGIFT_AWARD));
        }

        /// <summary>
        /// Builds the same role:activityType:extTag payload as SpriteFetchActivityAward, with the
        /// same default of 0, but sends it under CMD_SPR_NEW_FETCHACTIVITYAWARD.
        /// </summary>
        public void SpriteFetchNewZoneActivityAward(int activityType, int extTag = 0) {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}:{2}",
                CurrentSession.RoleID, activityType, extTag);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_NEW_FETCHACTIVITYAWARD));
        }

        /// <summary>
        /// The payload is the session role ID then priority, for example "1001:2".
        /// </summary>
        public void SpriteFetchVipDailyAward(int priority)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, priority);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_FETCHVIPDAILYAWARD));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_QUERYVIPDAILY_DATALIST.
        /// </summary>
        public void SpriteQueryVipDailyDataList() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_QUERYVIPDAILY_DATALIST));
        }

        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_GETVIPINFO.
        /// </summary>
        public void SpriteGetVipInfo()
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_GETVIPINFO));
        }

        /// <summary>
        /// Unlike SpriteTaskTransport, this sends only role ID and type, with no local PlayZone
        /// check and no Global writes.
        /// </summary>
        public void SpriteActivityTransport(int type)
        {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID,type);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_ACTIVITY_TRANSPORT));
        }



        /// <summary>
        /// Sends only the session role ID, under CMD_SPR_YANGGONGBK_DAILYDATA.
        /// </summary>
        public void SpriteQueryYangGongBKDailyData() {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}",
                CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_YANGGONGBK_DAILYDATA));
        }

        /// <summary>
        /// The payload is the session role ID then awardNo, for example "1001:3", sent under
        /// CMD_SPR_FETCHYANGGONGBKJIFENAWARD.
        /// </summary>
        public void SpriteFetchYangGongBKJiFenAward(int awardNo) {
            if (!Global.Data.PlayGame)
                return;

            string strcmd = string.Empty;

            strcmd = Server.Tools.StringUtil.substitute(
                "{0}:{1}",
                CurrentSession.RoleID, awardNo);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(
                               tcpClient.OutPacketPool, strcmd,
                               (int)TCPGameServerCmds.CMD_SPR_FETCHYANGGONGBKJIFENAWARD));
        }
    }
}
