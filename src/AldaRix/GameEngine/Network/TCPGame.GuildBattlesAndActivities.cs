/*
 * Builds one-way request packets for the game server and sends them, with one public method per
 * server command ID. Nearly every method follows the same path. It returns early unless
 * Global.Data.PlayGame is true, fills a colon-separated text payload (usually starting with
 * CurrentSession.RoleID) through StringUtil.substitute, wraps it with
 * TCPOutPacket.MakeTCPOutPacket using tcpClient.OutPacketPool and the command ID, and passes it to
 * tcpClient.SendData. All methods return void and none reads a reply. SpriteSaveStoryCmd,
 * SpriteStartAnimationCmd, SpriteGetGrowthCapitalAward and GetTWpay skip the PlayGame check, and a
 * few also write shared state in Global.Data or a static UI flag.
 */
using System.Collections.Generic;
using Server.Tools;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using UnityEngine;

namespace AldaRix.GameEngine.Network
{
    public partial class TCPGame
    {
        #region Sprite功能协议
        /// <summary>
        /// 查询灵翼数据
        /// </summary>
        public void SpriteQueryWingData()
        {
            // Requests are dropped silently while PlayGame is false: nothing is queued and the
            // caller gets no error, so a request made before the flag turns true has to be issued
            // again.
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // The payload is just the role ID as text, so role 1001 gives "1001".
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            // Any return value of SendData is not examined, so the caller cannot learn from this
            // method whether the packet went out.
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_QUERY_WING_INFO));
        }

        /// <summary>
        /// 查询采集队列信息
        /// </summary>
        public void SpriteQueryCaijiLastNum(int type = 0)
        {
            // The same silent early return guards every method in this region.
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // type defaults to 0, so a call with no argument for role 1001 sends "1001:0". Fields
            // are joined role ID first, the layout most methods below share.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, type);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_QUERY_CAIJI_LAST_NUM));
        }

        /// <summary>
        /// 开始采集
        /// </summary>
        public void SpriteStartCaiji(int monsterID)
        { 
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // For role 1001 and monsterID 42 the payload is "1001:42". The finish request uses the
            // identical layout, so the two packets differ only in command ID.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, monsterID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_START_CAIJI));
        }

        /// <summary>
        /// 结束采集
        /// </summary>
        public void SpriteFinishCaiji(int monsterID)
        { 
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // This class keeps no record of which monsterID was started, so the caller must pass
            // the matching one itself.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, monsterID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_FINISH_CAIJI));
        }
        #endregion

        #region 帮会副本

        /// <summary>
        /// 查询拥有帮会副本奖励列表
        /// </summary>
        public void SpriteGetBangHuiFuBenCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Only the role ID is sent; no guild identifier is part of this payload.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_LEAGUE_MAP_REWARD_QUERY));
        }

        /// <summary>
        /// 领取帮会副本奖励
        /// </summary>
        public void SpriteGetBangHuiFuBenAwardCmd(int mapCode)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // mapCode fills the second field, e.g. "1001:3" for map code 3. No local check is made
            // that the code appeared in an earlier query result.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, mapCode);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_LEAGUE_MAP_REWARD));
        }

        /// <summary>
        /// 银两存取操作
        /// </summary>
        public void SpriteStorageMoneyCmd(int type, int gold, int bindgold)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Four fields in the fixed order role:type:gold:bindgold. For example, role 1001, type
            // 1, gold 500 and bindgold 0 give "1001:1:500:0". Values are sent as given, with no
            // sign or range check here.
            strTemp = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, type, gold, bindgold);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_STORAGE_MONEY));
        }
        #endregion

        #region 3v3竞技场

        /// <summary>
        /// 获取3v3竞技场信息
        /// </summary>
        public void SpriteLoranBattleInfoCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query, the same payload shape as SpriteGetBangHuiFuBenCmd but under a
            // different command.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_QUERY_JJC));
        }

        /// <summary>
        /// 风车豪礼出售数据
        /// </summary>
        /// <param name="type">类型</param>
        public void SpriteLoranfengcehaoliCmd(int type)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // For type 2 the payload is "1001:2".
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID,type);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_FENGCHEHAOLI_SELLALL));
        }

        /// <summary>
        /// 开服豪礼领取奖励
        /// </summary>
        /// <param name="type">类型</param>
        public void SpriteLoranfengcehaolilingquCmd(int type)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Same "role:type" layout as the sell request above; only the command ID differs.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, type);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_FENGCHEHAOLI_GET));
        }

        ///开服庆典
        public void SpriteLoranKaifuqingdianCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role ID alone is sent for this open-celebration request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_KAIFUQINGDIAN_MINI));
        }

        /// <summary>
        /// 每日必做数据请求
        /// </summary>
        public void SpriteLoranZhanMengHongBaoCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role ID only; the follow-up task pick below sends the task ID instead.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_OPENACTIVE_DAILYTASK));
        }

        /// <summary>
        /// 每日必做-请求领取任务
        /// </summary>
        /// <param name="taskID">任务ID</param>
        public void RequestPickNextBattleTask(int taskID)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Unlike its neighbours, this payload holds only the task ID with no role ID, so task
            // 12 sends "12".
            strTemp = StringUtil.substitute("{0}", taskID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_PICK_NEXT_DAILY_TASK));
        }

        ///限时活动
        public void SpriteXianShiHuodongCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_OPENACTIVE));
        }

        /// <summary>
        /// 开服庆典数据
        /// </summary>
        public void SpriteLoranKaifuqingdianTabDateCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Same role-only payload as the mini open-celebration request, sent under
            // CMD_SPR_KAIFUQINGDIAN.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_KAIFUQINGDIAN));
        }

        /// <summary>
        /// 节日活动
        /// </summary>
        public void SpriteLoranJieRiHuoDongTabDateCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only request for the holiday menu.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_OpenJieRiActiveMenu));
        }
        
        /// <summary>
        /// 限时活动数据
        /// </summary>
        public void SpriteLoranXianShiHuoDongTabDateCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_NewXianShiHuoDong));
        }

        /// <summary>
        /// 开服庆典红点请求
        /// </summary>
        public void SpriteLoranfengcehongdianqingqiuCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only red-dot request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_KAIFUQINGDIAN_RED));
        }

        /// <summary>
        /// 查询3v3竞技场BID信息
        /// </summary>
        public void SpriteLoranBattleBIDInfoCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_QUERY_JJC_BID_INFO));
        }

        /// <summary>
        /// 竞标选手
        /// </summary>
        public void SpriteLoranBattleBIDCmd(int pos,int type)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // The format string ends with a colon, so role 1001, pos 2 and type 1 give "1001:2:1:"
            // with nothing after the last separator.
            strTemp = StringUtil.substitute("{0}:{1}:{2}:", CurrentSession.RoleID, pos,type);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_JJC_BID));
        }

        /// <summary>
        /// 报名3v3竞技场
        /// </summary>
        public void SpriteLoranBattleEnterCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Sign-up carries only the role ID.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_ENTER_JJC));
        }

        /// <summary>
        /// 插棋
        /// </summary>
        public void SpriteLoranPutFlagBeginCmd(int npcId)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // npcId fills the second field. Begin and end share the "role:npcId" layout, e.g.
            // "1001:300".
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, npcId);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_JJC_PUT_FLAG_BEGIN));
        }


        /// <summary>
        /// 结束插棋
        /// </summary>
        public void SpriteLoranPutFlagEndCmd(int npcId)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Same payload as the begin request; the command ID alone distinguishes them.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, npcId);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_JJC_PUT_FLAG_END));
        }
        /// <summary>
        /// 插棋被打断
        /// </summary>
        public void SpriteLoranPutFlagStopCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // The interruption request names no npcId, only the role.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_JJC_PUT_FLAG_STOP));
        }

        /// <summary>
        /// 允许3v3竞技场选手
        /// </summary>
        public void SpriteLoranAllOwPlayerCmd(List<int> playIdList)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }

            // A null or empty list returns before any string is built, so no packet with an empty
            // id field is sent.
            if (playIdList == null || playIdList.Count == 0)
            {
                return;
            }

            string playIDStr = string.Empty;
            int playCount = playIdList.Count;
            // The ids are joined with commas and no trailing comma: [5, 7, 9] appends "5", ",",
            // "7", ",", "9" to give "5,7,9".
            for (int i = 0; i < playCount; i++)
            {
                playIDStr += playIdList[i].ToString();
                // The comma is skipped only after the last element, so a one-element list [5]
                // yields just "5".
                if (i != playCount - 1)
                {
                    playIDStr += ",";
                }
            }
            string strTemp = string.Empty;
            // Role ID and list are joined by a colon, so the example becomes "1001:5,7,9". Ids are
            // neither sorted nor deduplicated; they go out in list order.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, playIDStr);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_ALLOW_JJC_PLAYER));
        }


        #endregion

        /// <summary>
        /// 场景AI事件前置操作
        /// </summary>
        public void SpriteMapAiEventCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only request, outside the arena region but built the same way.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_MAP_AI_OPEN));
        }

        /// <summary>
        /// 退出3v3竞技场
        /// </summary>
        public void SpriteLoranQuitCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only quit request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_QUIT_JJC));
        }

        /// <summary>
        /// 领取3v3奖励
        /// </summary>
        public void SpriteLoranAwardCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only award request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_QUERY_JJC_AWARD));
        }

        // 请求年卡数据
        public void SpriteInTheHuodongNianKaYueKaCmd(int type)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // For role 1001 and type 1 the payload is "1001:1".
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, type);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_CHARGE_REPEAT_LOGON));
        }
        
        //领取年卡奖励发送类型
        public void SpriteInTheHuodongNianKaYueKaGetAwardCmd(int type)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Same "role:type" layout as the data request; only the command ID differs.
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, type);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GET_CHARGE_REPEAT_AWARD));
        }

        //节日签到进入

        public void SpriteSetJieRiDengLu(int type)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }

            string strTemp = string.Empty;
            // The third field is always 0 here, so role 1001 with type 2 sends "1001:2:0". The
            // award request below uses the same three-field layout but puts an item id in that
            // slot.
            strTemp = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, type,0);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_SetJieRiDengLu));
        }
        //节日每日登录签到领取奖励
        public void SpriteGetJieRiDengLuAward(int type,int itemid)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // For role 1001, type 2 and itemid 3005 the payload is "1001:2:3005".
            strTemp = StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID,type,itemid);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GetJieRiDengLuAward));
        }

        ///剧情
        public void SpriteSaveStoryCmd(int id, int isInit = 0)
        {
            // With no PlayGame check, curStoryId is set and the packet is sent in any state. The
            // local id is written before sending and stays set whatever the server does.
            Global.Data.roleData.curStoryId = id;
            string strTemp = string.Empty;
            // deviceMode is cast to int as the fourth field. For role 1001, story 7 and the
            // default isInit 0, the payload is "1001:7:0:" followed by that number.
            strTemp = StringUtil.substitute("{0}:{1}:{2}:{3}", CurrentSession.RoleID, id, isInit,(int)SystemInformation.deviceMode);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.TCP_SAVE_STORY_CMD));
        }

        /// <summary>
        /// Sends CMD_SPR_MINGSHIZHIYIN with an empty body. Unlike most requests here, no role ID is
        /// included.
        /// </summary>
        public void SpriteLichengDataCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            // string.Empty is passed directly as the payload, with no substitute call.
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                string.Empty, (int)TCPGameServerCmds.CMD_SPR_MINGSHIZHIYIN));
        }

        /// <summary>
        /// fightNum is a string and is inserted verbatim after the role ID without parsing, so
        /// "50000" gives "1001:50000".
        /// </summary>
        public void SpriteFightPowerTargetRewardCmd(string fightNum)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, fightNum);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_MINGSHIZHIYIN_UPGRADE));
        }

        /// <summary>
        /// Sends "role:id" under CMD_SPR_MSZY_REWARD, e.g. "1001:4" for id 4.
        /// </summary>
        public void SpriteLiChengRewardCmd(int id)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}:{1}", CurrentSession.RoleID, id);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_MSZY_REWARD));
        }

        //执行开场动画完毕
        public void SpriteStartAnimationCmd()
        {
            // No PlayGame check, so this is sent whenever it is called, including before that flag
            // is set.
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_STARTCMDANIMATION));
        }
        /// <summary>
        ///请求联盟战报名信息
        /// </summary>
        public void SpriteNewUnionBattleInfoCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_UNION_INFO_QUERY));
        }

        /// <summary>
        /// 请求首领怪物和复活信息
        /// </summary>
        public void SpriteNewBossHomeReliveListCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query for the boss list.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_BOSS_UNION_QUERY));
        }

        /// <summary>
        ///联盟战查询信息
        /// </summary>
        public void SpriteNewUnionBattleQueryCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_UNION_QUERY));
        }
        /// <summary>
        ///联盟查询报名信息
        /// </summary>
        public void SpriteNewUnionBattleQuerySignCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_UNION_ASSIGN));
        }

        /// <summary>
        /// 联盟战帮会报名
        /// </summary>
        public void SpriteNewUnionBattleSignCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only sign-up request.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_UNION_SIGNUP));
        }
        /// <summary>
        /// Sends the role ID under CMD_SPR_UNION_ENTER, the same payload shape as sign-up.
        /// </summary>
        public void SpriteNewUnionBattleEnterCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_UNION_ENTER));
        }

        /// <summary>
        /// Sends the role ID under CMD_SPR_UNION_LEAVE after setting a static UI flag.
        /// </summary>
        public void SpriteNewUnionBattleLeaveCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }

            // The flag is set only after the PlayGame check passes, so a blocked leave request
            // leaves it unchanged. It is set before sending and regardless of any reply.
            FamilyActiveNewCityWarBoxMini.s_IsShowFamilyCityWarApplyUI = true;

            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_UNION_LEAVE));
        }


        /// <summary>
        /// 自己的红包数量
        /// </summary>
        public void SpriteViewMyRedPacketCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query; the union list query below is built the same way.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GET_MY_RED_PACKETS));
            
        }
        /// <summary>
        /// 联盟红包数量
        /// </summary>
        public void SpriteViewUnionRedPacketCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Role-ID-only query.
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GET_UNION_RED_PACKETS));
        }
        /// <summary>
        /// 查看单个红包信息
        /// </summary>
        public void SpriteViewOneRedPacketCmd(int id)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // Requests about one red packet send only its id with no role ID, so id 88 gives "88".
            // The two list queries above send the role ID instead.
            strTemp = StringUtil.substitute("{0}", id);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GET_ONE_RED_PACKET));
        }
        /// <summary>
        /// 发红包
        /// </summary>
        public void SpriteSendRedPacketCmd(int id)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // The payload is the packet id alone, the same as the view request, but under the send
            // command.
            strTemp = StringUtil.substitute("{0}", id);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_SEND_RED_PACKET));
        }
        /// <summary>
        /// 领取红包
        /// </summary>
        public void SpriteGetAwardRedPacketCmd(int id)
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            // The payload is the packet id alone, under the award command.
            strTemp = StringUtil.substitute("{0}", id);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GET_AWARD_RED_PACKET));
        }

        /// <summary>
        /// Sends the role ID under CMD_SPR_GPOPENACTIVE. The award request below sends only
        /// LogicID.
        /// </summary>
        public void SpriteGetGrowthCapitalPacketCmd()
        {
            if (!Global.Data.PlayGame)
            {
                return;
            }
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}", CurrentSession.RoleID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GPOPENACTIVE));
        }

        public void SpriteGetGrowthCapitalAward(int LogicID)
        {
            // No PlayGame check and no role ID: LogicID alone is the payload, e.g. "6".
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}", LogicID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.CMD_SPR_GPADDTREASURE));
        }

        #region 台湾Google支付
        /// <summary>
        /// Sends only productID to the server, then stores all four arguments in Global.Data;
        /// productDest, amount and googleSku never go into this packet.
        /// </summary>
        public void GetTWpay(string productID, string productDest, string amount, string googleSku)
        {
            // No PlayGame check, so this runs in any client state.
            string strTemp = string.Empty;
            strTemp = StringUtil.substitute("{0}", productID);
            this.tcpClient.SendData(TCPOutPacket.MakeTCPOutPacket(tcpClient.OutPacketPool,
                strTemp, (int)TCPGameServerCmds.TMSG_TW_ANDROID_PAY_CORRECT));
            // These fields are written after SendData, so each call overwrites the previous
            // purchase's values; nothing here clears them.
            Global.Data.TW_PAY_ProductID = productID;
            Global.Data.TW_PAY_ProductDest = productDest;
            Global.Data.TW_PAY_ProductAmounat = amount;
            Global.Data.TW_pay_googleSku = googleSku;
        }


        #endregion

        /// <summary>
        /// 客户端所处于的状态
        /// </summary>
        public enum GameStates
        {
            /// <summary>
            /// 初始化
            /// </summary>
            CLIENT_READY,
            /// <summary>
            /// 正在连接
            /// </summary>
            CLIENT_CONNECTING,
            /// <summary>
            /// 已经连接
            /// </summary>
            CLIENT_CONNECTED,
            /// <summary>
            /// 登录完成
            /// </summary>
            CLIENT_LOGON
        }
    }
}
