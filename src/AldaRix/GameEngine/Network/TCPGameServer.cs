/*
 * Sends client requests to the game server. Each method turns its arguments into one
 * colon-separated text payload and wraps it in a packet from tcpClient.OutPacketPool. The packet
 * carries a command code cast from TCPGameServerCmds and goes to tcpClient.SendData. Most methods
 * first return silently unless Global.Data.PlayGame is set, and most put CurrentSession.RoleID as
 * the first field, so a session must exist before they are called. A few also raise
 * Global.SendEvent counters or show UI hints before sending. No method here waits for or reads a
 * reply.
 */
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.Logic;
using System.Net.Sockets;
using Server.Tools;

namespace AldaRix.GameEngine.Network
{
    public partial class TCPGame
    {
        /// <summary>
        /// 获取线路信息
        /// </summary>
        public void SpriteGetLineInfo() 
        {
            // Outside play the request is dropped with no error, retry or queueing. The same guard
            // opens most methods below, so calls made before play starts are lost.
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The initial string.Empty is overwritten at once. The payload is the role ID and the
            // value of TimeManager.GetCorrectLocalTime joined by a colon, taken at the moment of
            // the call.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, TimeManager.GetCorrectLocalTime());

            // The packet is built from the client's own out-packet pool, and the cast enum value
            // becomes the command code sent with the text.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETLINEINFO));
        }

        /// <summary>
        /// 请求类型
        /// </summary>
        public void SpriteGoodsMergeTypes(int npcID) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Example: role 1200 asking about NPC 35 sends "1200:35".
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, npcID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GOODSMERGETYPELISTET));
        }

        /// <summary>
        /// 请求项目
        /// </summary>
        /// <param name="mergeTypeID"></param>
        public void SpriteGoodsMergeItems(int mergeTypeID) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, mergeTypeID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GOODSMERGEITEMSSET));
        }

        /// <summary>
        /// Sends CMD_SPR_GOODSMERGEITEMRESULT and, for three particular item IDs, first records a
        /// Global.SendEvent counter. The payload is
        /// roleID:mergeItemID:luckyGoodsID:chiBangDBid:jingShiDBid:UseBindItemFirst, in parameter
        /// order.
        /// </summary>
        public void SpriteGoodsMergeMsg(int mergeItemID, int luckyGoodsID, int chiBangDBid, int jingShiDBid, int UseBindItemFirst)
        {
            if (!Global.Data.PlayGame) return;

            // The three ID checks are separate ifs, not else-if, and all run before sending. An
            // event is therefore raised even if the server later refuses the request, and IDs
            // matching none of them send the packet with no event.
            if (mergeItemID == (int)AldaRix.GameEngine.Network.Protocol.GoodsMergeItemType.GOODSMERGEITEMTYPE_WinCLOTH)
            {
                Global.SendEvent("500", "合成恶魔凭证次数");
            }
            if (mergeItemID == (int)AldaRix.GameEngine.Network.Protocol.GoodsMergeItemType.GOODSMERGEITEMTYPE_TMPARMOUR)
            {
                Global.SendEvent("501", "合成透明披风次数");
            }
            // This check compares against the literal 50 rather than a GoodsMergeItemType member.
            if (mergeItemID == 50)
            {
                Global.SendEvent("502", "合成果实次数");
            }

            string strcmd = string.Empty;
            // Example: role 1200 with mergeItemID 12, luckyGoodsID 0, chiBangDBid 0, jingShiDBid 0
            // and UseBindItemFirst 1 gives "1200:12:0:0:0:1".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}", CurrentSession.RoleID, mergeItemID, luckyGoodsID,
                chiBangDBid, jingShiDBid,UseBindItemFirst);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GOODSMERGEITEMRESULT));
        }

        /// <summary>
        /// 发送经脉数据查询请求
        /// </summary>
        public void SpriteGetJingMaiInfo()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Only the role ID is sent, so the request names no other role and carries no
            // selector.
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETJINGMAIINFO));
        }

        /// <summary>
        /// 发送经脉列表数据查询请求
        /// </summary>
        public void SpriteGetJingMaiList() 
        {
            // Same payload as SpriteGetJingMaiInfo; only the command code CMD_SPR_GETJINGMAILIST
            // tells them apart.
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETJINGMAILIST));
        }

        /// <summary>
        /// 发送他人经脉列表数据查询请求
        /// </summary>
        public void SpriteGetOtherJingMaiList(int otherRoleID)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The caller's own role ID comes first and the target role second, e.g. 1200 asking
            // about 3400 sends "1200:3400".
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, otherRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETOTHERJINGMAILIST));
        }

        /// <summary>
        /// 发送提升经脉请求
        /// </summary>
        /// <param name="jingMaiBodyLevel"></param>
        /// <param name="jingMaiID"></param>
        /// <param name="luckyPercent"></param>
        public void SpriteUpJingMai(int jingMaiBodyLevel, int jingMaiID, int luckyPercent) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Four fields in parameter order: roleID:jingMaiBodyLevel:jingMaiID:luckyPercent.
            // luckyPercent is forwarded as an int with no range check here.
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, jingMaiBodyLevel, jingMaiID, luckyPercent);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_UPJINGMAI));
        }

        /// <summary>
        /// Sends CMD_SPR_LOADALREADY with the payload roleID:ohterRoleID, behind the same PlayGame
        /// guard as its neighbours.
        /// </summary>
        public void SpriteLoadAlready(int ohterRoleID) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, ohterRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_LOADALREADY));
        }

        /// <summary>
        /// 发送装备强化请求
        /// </summary>
        public void SpriteEquipUpgrade(int goodsDbID, int ironNum, int goldRock, int luckyNum) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Example: role 1200 with goodsDbID 88, ironNum 3, goldRock 0 and luckyNum 1 sends
            // "1200:88:3:0:1". None of the counts is validated on the client.
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", CurrentSession.RoleID, goodsDbID, ironNum, goldRock, luckyNum);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_EQUIPUPGRADE));
        }

        /// <summary>
        /// 发送装备镶嵌或卸载宝石请求
        /// </summary>
        public void SpriteEnchaseJewel(int actionType, int equipGoodsDbID, int jewelGoodsID) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // actionType is forwarded unchecked, so the caller must pass a value the server
            // accepts. It is followed by the equipment DB id and the jewel goods ID.
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, actionType, equipGoodsDbID, jewelGoodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_ENCHASEJEWEL));
        }        

        /// <summary>
        /// 发送闭关打坐界面查询请求
        /// </summary>
        public void SpriteShowBiGuanInfo() 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_SHOWBIGUANINFO));
        }        

        /// <summary>
        /// 领取收集奖励
        /// </summary>
        public void RequestPickCollect7()
        {
            // Unlike most methods this one has no PlayGame guard and sends an empty payload.
            // Nothing in the request itself names the role, and it goes out even outside play.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                "", (int)TCPGameServerCmds.CMD_SPR_PICKCOLLECT7));
        }

        /// <summary>
        /// Same shape as RequestPickCollect7: no guard and an empty body, with only the
        /// CMD_SPR_LONGDAN code setting it apart.
        /// </summary>
        public void RequestLongDanAward()
        {
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                "", (int)TCPGameServerCmds.CMD_SPR_LONGDAN));
        }

        /// <summary>
        /// 查询收集数据
        /// </summary>
        public void RequestCurrentCollect7Count()
        {
            // Query counterpart of RequestPickCollect7. It is also unguarded with an empty
            // payload, so it may be sent before play starts.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                "", (int)TCPGameServerCmds.CMD_SPR_GETCOLLECT7INFO));
        }

        /// <summary>
        /// 发送闭关打坐操作请求
        /// </summary>
        public void SpriteGetBiGuanInfo(int actionType) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // actionType is the single selector, appended after the role ID; role 1200 with action
            // 1 sends "1200:1".
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, actionType);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBIGUANINFO));
        }

        /// <summary>
        /// 发送技能升级请求
        /// </summary>
        public void SpriteUpSkillLevel(int skillDbID, int type) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The event is raised only for type 1 or 2. Any other type still reaches the server
            // but leaves no event. The events fire before the payload is built, so they do not
            // depend on it.
            if (type == 1)
                Global.SendEvent("302", "技能升级次数");
            else if (type == 2)
                Global.SendEvent("301", "技能提升熟练度次数");

            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, skillDbID, type);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_UPSKILLLEVEL));
        }

        /// <summary>
        /// Thin wrapper that forwards every argument to SpriteSaleGoods2, including the default
        /// saleGoodsCount of -1, so both names send the same CMD_SPR_SALEGOODS2 packet.
        /// </summary>
        public void SpriteSaleGoods(int goodsDbID, int site, int saleMoney1, int saleYuanBao, int saleYinPiao, int saleGoodsCount = -1) 
        {
            this.SpriteSaleGoods2(goodsDbID, site, saleMoney1, saleYuanBao, saleYinPiao, saleGoodsCount);
        }

        public void SpriteSaleGoods2(int goodsDbID, int site, int saleMoney1, int saleYuanBao, int saleYinPiao, int saleGoodsCount = -1)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Seven fields; when saleGoodsCount keeps its default the last field is -1. Example:
            // role 1200 with goodsDbID 501, site 0, saleMoney1 100 and the other two prices 0
            // gives "1200:501:0:100:0:0:-1".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}:{6}", CurrentSession.RoleID, goodsDbID, site, saleMoney1, saleYuanBao, saleYinPiao, saleGoodsCount);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_SALEGOODS2));
        }

        /// <summary>
        /// 自己摆摊商品列表请求
        /// </summary>
        public void SpriteSelfSaleGoodsList()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_SELFSALEGOODSLIST));
        }

        /// <summary>
        /// Same role-ID-only payload as SpriteSelfSaleGoodsList; the two differ only in command
        /// code (CMD_SPR_SELFSALEGOODSLIST2).
        /// </summary>
        public void SpriteSelfSaleGoodsList2() 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_SELFSALEGOODSLIST2));
        }

        /// <summary>
        /// 他人摆摊商品列表请求
        /// </summary>
        public void SpriteOtherSaleGoodsList(int otherRoleID) 
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The caller's role ID precedes otherRoleID, e.g. "1200:3400".
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, otherRoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_OTHERSALEGOODSLIST));
        }

        /// <summary>
        /// Role-ID-only request for CMD_SPR_MARKETROLELIST; no paging or filter fields are sent.
        /// </summary>
        public void SpriteMarketRoleList()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_MARKETROLELIST));
        }

        public void SpriteMarketGoodsList(int marketSearchType, string marketSearchText)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Three fields: roleID:marketSearchType:marketSearchText, with the text placed last
            // exactly as given.
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, marketSearchType, marketSearchText);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_MARKETGOODSLIST));
        }

        public void SpriteMarketGoodsList2(int marketSearchType, string marketSearchText, int startIndex = 0, int maxCount = 4)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Field order differs from parameter order: the paging values come before the search
            // text, which is last. With the defaults, type 2 and text "sword" from role 1200 give
            // "1200:2:0:4:sword".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", CurrentSession.RoleID, marketSearchType, startIndex, maxCount, marketSearchText);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_MARKETGOODSLIST2));
        }

        public void SpriteMarketBuyGoods(int goodsDbID, int goodsID)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Both ids are sent after the role ID, e.g. goodsDbID 9001 and goodsID 302 give
            // "1200:9001:302".
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, goodsDbID, goodsID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_MARKETBUYGOODS));
        }

        public void SpriteMarketBuyGoods2(int goodsDbID, int goodsID, int moneyType, int moneyValue)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Extends the SpriteMarketBuyGoods payload with moneyType and moneyValue after the two
            // ids; both values go out as given.
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}", CurrentSession.RoleID, goodsDbID, goodsID, moneyType, moneyValue);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_MARKETBUYGOODS2));
        }

        /// <summary>
        /// 服务器立刻计算成就等级
        /// </summary>
        public void SpriteUpdateChengJiuLevel()
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // The second field is always the constant -1; no caller value can reach it.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, -1);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_CHENGJIU_UPDATE));
        }

        /// <summary>
        /// 设置热键技能栏默认技能
        /// </summary>
        public void SpriteModDefSkillID(int skillID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Two fields, roleID:skillID, with no check that the skill is known to the client.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, skillID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_MODDEFSKILLID));
        }

        /// <summary>
        /// 设置药品自动使用
        /// </summary>
        public void SpriteModAutoDrink(int autoLifeV, int autoMagicV)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Both values go out unchanged after the role ID, e.g. 30 and 20 give "1200:30:20"; no
            // range check is made here.
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, autoLifeV, autoMagicV);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_MODAUTODRINK));
        }

        /// <summary>
        /// Eleven fields in parameter order after the role ID. When only the six required arguments
        /// are passed, the defaults make the tail -1:-1:0:0.
        /// </summary>
        public void SpritePlayDeco(int decoID, int decoType, int toBody, int toX, int toY, int shakeMap, int toX1 = -1, int toY1 = -1, int moveTicks = 0, int alphaTicks = 0)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Example: role 1200 with decoID 7, decoType 1, toBody 0, toX 100, toY 200 and
            // shakeMap 0 gives "1200:7:1:0:100:200:0:-1:-1:0:0".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}:{10}", CurrentSession.RoleID, decoID, decoType, toBody, toX, toY, shakeMap, toX1, toY1, moveTicks, alphaTicks);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_PLAYDECO));
        }
        #region 组队相关数据

        /// <summary>
        /// 查找满足条件的地图人物
        /// </summary>
        public void SpriteSearchRoles(string roleName,int startIndex)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The name is passed through StringReplaceAll with ':' and an empty replacement before
            // it sits between the role ID and startIndex. A colon inside it would otherwise be
            // read as a field separator in this payload.
            roleName = StringReplaceAll(roleName, ":", string.Empty);
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, roleName, startIndex);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_SEARCHROLES));
        }

        /// <summary>
        /// 查找满足条件的地图人物通过DB访问
        /// </summary>
        public void SpriteSearchRolesFromDB(string roleName,int startIndex)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Same colon handling and payload as SpriteSearchRoles; only the command code
            // CMD_SPR_SEARCHROLES_FROM_DB differs.
            roleName = StringReplaceAll(roleName, ":", string.Empty);
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, roleName, startIndex);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_SEARCHROLES_FROM_DB));
        }

        /// <summary>
        /// 从服务器请求地图玩家列表
        /// </summary>
        public void SpriteListMapRoles(int startIndex)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // startIndex goes out unchanged and no paging state is kept here, so the caller must
            // track the next offset itself.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, startIndex);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_LISTMAPROLES));
        }

        /// <summary>
        /// 从服务器请求当前服务器上的组队列表
        /// </summary>
        /// <param name="startIndex"></param>
        public void SpriteListAllTeams(int startIndex)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Same two-field shape as SpriteListMapRoles, differing only in command code.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, startIndex);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_LISTALLTEAMS));
        }

        /// <summary>
        /// 从服务器请求当前服务器上的组队列表(副本专有)
        /// </summary>
        public void SpriteListAllCopyTeams(int startIndex, int fubenID)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The fourth field is always the constant 0, e.g. startIndex 0 and fubenID 3 from role
            // 1200 give "1200:0:3:0".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, startIndex, fubenID, 0);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_LISTALLCOPYTEAMS));
        }

        #endregion

        #region 包裹相关

        /// <summary>
        /// 加载包裹数据
        /// </summary>
        public void SpriteResetBag()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Role ID only; the command code alone selects the bag reload.
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_RESETBAGITMES));
        }

        #endregion

        #region 技能

        /// <summary>
        /// Sends roleID:skillID under CMD_SPR_CHANGENUMSKILLID, with the same guard and shape as
        /// SpriteModDefSkillID.
        /// </summary>
        public void SpriteChangeNumSkillID(int skillID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, skillID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_CHANGENUMSKILLID));
        }

        /// <summary>
        /// 客户端请求技能已使用次数统计
        /// </summary>
        public void SpriteGetSkillUsedNum(int skillID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Same roleID:skillID shape as SpriteChangeNumSkillID, under CMD_SPR_GETSKILLUSEDNUM.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, skillID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_GETSKILLUSEDNUM));
        }
        #endregion       

        #region 坐骑相关

        /// <summary>
        /// 坐骑上下马
        /// </summary>
        public void SpriteChangeHorseBody(int horseDbID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // The payload names only the horse DB id and carries no flag for direction.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, horseDbID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_QIU_CHANGEHORSEBODY));
        }

        #endregion

        #region 锦囊相关

        /// <summary>
        /// 锦囊物品加载
        /// </summary>
        public void SpriteResetPortableBag()
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // The three bag loaders in this region differ only in command code; each sends the
            // role ID alone.
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_RESETPORTABLEBAG));
        }

        /// <summary>
        /// 金丹背包物品加载
        /// </summary>
        public void SpriteResetJinDanBag()
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_RESETJINGDANBAG));
        }

        /// <summary>
        /// 精灵背包物品加载
        /// </summary>
        public void SpriteResetJingLingBag()
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_RESETJINGLINGBAG));
        }
        #endregion

        #region 挖宝
        /// <summary>
        /// 挖宝请求
        /// </summary>
        public void SpriteExecWaBaoByYaoShi(int idXiangzi, int idYaoShi, int autoBuy)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // autoBuy travels as an int rather than a bool, e.g. role 1200 with idXiangzi 10,
            // idYaoShi 20 and autoBuy 1 sends "1200:10:20:1".
            strcmd = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, idXiangzi, idYaoShi, autoBuy);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_WABAO));
        }

        /// <summary>
        /// 普通挖宝请求
        /// </summary>
        public void SpriteExecWaBao()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Role ID only; the CMD_SPR_OLDWABAO code sets it apart from SpriteExecWaBaoByYaoShi.
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_OLDWABAO));
        }

        /// <summary>
        /// 获取某个角色的挖宝物品信息
        /// </summary>
        public void SpriteGetWaBaoGoods()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETWABAOGOODS));
        }
        #endregion

        #region 限时活动

        /// <summary>
        /// 取得限时活动数据
        /// </summary>
        public void SpriteGetHuoDongData()
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // Role ID only, with no filter on which entries are wanted.
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETHUODONGDATA));
        }
        #endregion

        #region 礼包相关
        /// <summary>
        /// 领取登录礼包
        /// </summary>
        /// <param name="whichOne"></param>
        public void SpriteGetWLoginGift(int whichOne)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // whichOne is sent as roleID:whichOne. The next three gift methods use this same
            // two-field shape and differ only in command code.
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, whichOne);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETWGIFT));
        }

        /// <summary>
        /// 限时登录礼包
        /// </summary>
        /// <param name="whichOne"></param>
        public void SpriteGetLimitTimeLoginGift(int whichOne)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, whichOne);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETLIMITTIMEGIFT));
        }

        /// <summary>
        /// 领取新手引导的礼包
        /// </summary>
        /// <param name="step"></param>
        public void SpriteGeNewStepGift(int step)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, step);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETNEWSTEPGIFT));
        }

        /// <summary>
        /// 领取在线时长礼包
        /// </summary>
        /// <param name="whichOne"></param>
        public void SpriteGetMTimeGift(int whichOne)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, whichOne);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETMTIMEGIFT));
        }

        /// <summary>
        /// 领取大礼包
        /// </summary>
        /// <param name="whichOne"></param>
        public void SpriteGetBigGift(int whichOne)
        {
            if (!Global.Data.PlayGame) return;

            string strcmd = string.Empty;
            // The third field comes from session state, CurrentSession.roleData.BigAwardID, so
            // roleData must already be loaded. Example: whichOne 2 with BigAwardID 5 from role
            // 1200 gives "1200:2:5".
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, whichOne, CurrentSession.roleData.BigAwardID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETBIGGIFT));
        }

        /// <summary>
        /// 通过礼品码领取礼包
        /// </summary>
        public void SpriteGetSongLiGift(string liPinMa)
        {
            if (!Global.Data.PlayGame) return;
            // The gift code goes through StringReplaceAll with ':' and an empty replacement, so it
            // stays one field between the role ID and CurrentSession.roleData.SongLiID.
            liPinMa = StringReplaceAll(liPinMa, ":", string.Empty);
            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, liPinMa, CurrentSession.roleData.SongLiID);

            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strcmd, (int)TCPGameServerCmds.CMD_SPR_GETSONGLIGIFT));
        }
        #endregion


        /// <summary>
        /// 向服务器告知副本已准备就绪
        /// </summary>
        public void ReadyGoTeamFuben321Noice()
        {
            // No PlayGame guard and an empty payload: the command code alone carries the message.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, "", (int)TCPGameServerCmds.CMD_CORE_FUBEN_55READY));
        }

        /// <summary>
        /// 进入副本请求
        /// </summary>
        /// <param name="fuBenID"></param>
        /// <param name="forceEnter"></param>
        public void SpriteEnterFuBen(int fuBenID, bool forceEnter = false)
        {
            // This check runs before the PlayGame guard, so the hint can show even outside play.
            // With forceEnter false, any result other than int.MaxValue from GetCurrentFuBenType
            // for Global.Data.roleData.MapCode stops the request with a hint and no packet.
            // forceEnter true skips the check entirely.
            if (!forceEnter)
            {
                int fubenType = Global.GetCurrentFuBenType(Global.Data.roleData.MapCode, false);
                if (fubenType != int.MaxValue)
                {
                    AldaRix.GameFramework.Logic.Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("Public_NoTheMainScene")), 10, 3);
                    return;
                }
            }
            if (!Global.Data.PlayGame) return;
            // A true result from OnPreChangeMap cancels the request before the waiting indicator
            // is shown. Its arguments -1 and 0 are fixed here.
            if (PlayZone.OnPreChangeMap(-1, 0)) return;

            string strcmd = string.Empty;
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, fuBenID);
            // The waiting indicator is shown just before sending. Nothing in this method hides it,
            // and the early returns above leave it untouched.
            AldaRix.GameFramework.Logic.Super.ShowNetWaiting(null);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_ENTERFUBEN));
        }

        #region 分组列表

        public void RequestSectionStateList()
        {
            // Unguarded and empty-bodied, so it is sent even outside play.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, string.Empty, (int)TCPGameServerCmds.CMD_REQUEST_SECTION_STATE_LIST));
        }

        public void RequestChangeSectionState(int id)
        {
            // Concatenating with string.Empty turns the id into decimal text, so id 7 is sent as
            // "7". Unlike most requests it carries no role ID and has no PlayGame guard.
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, id + string.Empty, (int)TCPGameServerCmds.CMD_REQUEST_CHANGE_SECTION_STATE));
        }
        #endregion
        #region 日常任务
        /// <summary>
        /// 请求刷新任务
        /// </summary>
        /// <param name="taskID"></param>
        public void SpriteRiChangTaskShuaXing(int taskID, int dbID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Three fields: roleID:taskID:dbID, e.g. "1200:4001:77".
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, taskID, dbID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_RICHANGTASKSHUAXING));
        }

        /// <summary>
        /// 请求立刻完成任务
        /// </summary>
        /// <param name="npcID"></param>
        /// <param name="npcCExtensionID"></param>
        public void SpriteRiChangTaskYiJianWanCheng(int npcID, int npcCExtensionID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // npcCExtensionID is the third field, forwarded unchanged after npcID.
            strcmd = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, npcID, npcCExtensionID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_RICHANGTASKYIJIANWANCHENG));
        }
        #endregion

        #region 崇拜相关
        /// <summary>
        /// 崇拜操作
        /// </summary>
        /// <param name="targetID"></param>
        public void SpriteAdmiredOperation(int targetID)
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Two fields, caller then target, e.g. "1200:3400".
            strcmd = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, targetID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_ADMIREDOPERATION));
        }
        #endregion

        #region 血色城堡
        /// <summary>
        /// 客户端请求下发血色城堡信息
        /// </summary>
        public void SpriteBloodCastleInfo()
        {
            if (!Global.Data.PlayGame) return;
            string strcmd = string.Empty;
            // Role ID only, under CMD_SPR_BLOODCASTLE.
            strcmd = StringUtil.substitute("{0}", CurrentSession.RoleID);
            tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_SPR_BLOODCASTLE));
        }
        #endregion
    }
}
