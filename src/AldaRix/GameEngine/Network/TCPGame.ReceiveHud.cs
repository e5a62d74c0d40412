/*
 * Maps HUD-related reply commands to PlayZone callbacks and returns true once a command is
 * handled, which lets ProcessCmd stop trying other handlers. Text replies are read through n,
 * which parses a field by index when called. Protobuf replies are decoded from the body.
 * Family-panel replies go through zone.OnFamily with a lambda. A few replies also update
 * Global.Data.roleData or queue guild requests in Global.Data before notifying the zone.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The replies that the HUD's windows take: text replies are ':'-separated fields.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// False for a command that is not one of them.
        /// </summary>
        private bool ProcessHudCmd(PlayZone zone, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            // Parses a field only when called, with int.Parse. A missing index or a non-numeric
            // field throws, unlike the scene's map, which turns bad values into 0.
            Func<int, int> n = i => int.Parse(fields[i]);
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_GETOTHERATTRIB:
                    zone.OnOtherAttrib(fields);
                    return true;
                case TCPGameServerCmds.CMD_SPR_ADD_FRIEND:
                    zone.OnFriend(Decode<FriendData>(e));
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERYIDBYNAME:
                    // roleID:roleName:queryType
                    zone.OnQueryIDByName(n(0), fields[1], n(2));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETPAIHANG:
                    zone.OnPaiHang(fields);
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_ZAJINDAN_JIFEN:
                    zone.NotifyZaJinDanJiFen(n(0));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETWGIFT:
                    // The micro-client gift's task, taken once.
                    Global.Data.roleData.WeiDuanHaoLiTaskID = n(0);
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETBANGHUILIST:
                    zone.NotifyBangHuiListData(Decode<BangHuiListData>(e));
                    return true;
                case TCPGameServerCmds.CMD_SPR_CREATEBANGHUI:
                    // retCode:bhid:bhName
                    zone.NotifyCreateBangHui(n(0), n(1), fields[2]);
                    return true;
                case TCPGameServerCmds.CMD_SPR_APPLYTOBHMEMBER:
                    // To the applicant: retCode. To the leader: 1:bhid:bhName:otherRoleID:otherRoleName.
                    if (fields.Length < 5)
                    {
                        zone.NotifyApplyToBHMember(n(0));
                        return true;
                    }
                    Global.Data.BangHuiRequests.Add(new BangHuiUIItem { BangHuiCmd = n(0), BHID = n(1), BHName = fields[2], OtherRoleID = n(3), OtherRoleName = fields[4] });
                    zone.OnBangHuiRequest();
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERYBHDETAIL:
                    BangHuiDetailData detail = Decode<BangHuiDetailData>(e);
                    // The cached guild name is updated only when the detail is for the role's own
                    // faction. The zone gets the detail either way.
                    if (detail.BHID == Global.Data.roleData.Faction)
                    {
                        Global.Data.roleData.BHName = detail.BHName;
                    }
                    zone.OnBangHuiDetail(detail);
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETBHMEMBERDATALIST:
                    zone.OnBangHuiMembers(Decode<List<BangHuiMemberData>>(e));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPDATEBHMEMBERZHIWU:
                    // retCode:bhid:otherRoleID:zhiWu
                    if (n(0) >= 0 && n(2) == Global.Data.roleData.RoleID)
                    {
                        Global.Data.roleData.BHZhiWu = n(3);
                    }
                    zone.OnBangHuiMemberZhiWu(n(0), n(1), n(2), n(3));
                    return true;
                case TCPGameServerCmds.CMD_SPR_REMOVEBHMEMBER:
                case TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI:
                case TCPGameServerCmds.CMD_SPR_DESTROYBANGHUI:
                    // retCode:bhid:otherRoleID — the one who left (a quit or a disband: the role itself)
                    zone.OnRemoveBangHuiMember(n(0), n(1), n(2));
                    return true;
                case TCPGameServerCmds.CMD_SPR_DONATEBGMONEY:
                    // retCode:roleID:bhid:bhExtraMoney:personZhangong
                    zone.OnFamily(p => p.NotifyDonateTongQianResult(n(0), n(1), n(2), n(3), n(4)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETBANGGONGHIST:
                    // The body is decoded here, before the lambda, so decoding does not depend on
                    // whether OnFamily invokes it.
                    BangHuiBagData bag = Decode<BangHuiBagData>(e);
                    zone.OnFamily(p => p.NotifyBangGongHist(bag));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPLEVELBHQI:
                    // buildType:newLevel (or an error code below 0):subMoney
                    zone.OnFamily(p => p.NotifyBuildingLevelUpSucess(n(0), n(1), n(2)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_LEAGUE_MAP_REWARD_QUERY:
                    // mapId:rewardState:killers
                    zone.OnFamily(p => p.NotifyActiveBossGetSucess(n(0), n(1), fields.Length > 2 ? fields[2] : string.Empty));
                    return true;
                case TCPGameServerCmds.CMD_SPR_LEAGUE_MAP_REWARD:
                    zone.OnFamily(p => p.NotifyActiveBossGetAwardSucess(n(0), n(1)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UNION_INFO_QUERY:
                    NewUnionBattleInfo battle = Decode<NewUnionBattleInfo>(e);
                    zone.OnFamily(p => p.NotifyCityWarData(battle));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UNION_ASSIGN:
                    NewUnionBattleTeamInfo teams = Decode<NewUnionBattleTeamInfo>(e);
                    zone.OnFamily(p => p.NotifyCityWarApplyData(teams));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UNION_QUERY:
                    NewUnionBattleQueryState state = Decode<NewUnionBattleQueryState>(e);
                    zone.OnFamily(p => p.NotifyCityWarState(state));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UNION_SIGNUP:
                    zone.OnFamily(p => p.NotifyCityWarApplySucceed(n(0)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_MY_RED_PACKETS:
                    UnionMyRedpacketList mine = Decode<UnionMyRedpacketList>(e);
                    zone.OnFamily(p => p.NotifyMyRedPacket(mine));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_UNION_RED_PACKETS:
                    UnionRedpacketInfoList packets = Decode<UnionRedpacketInfoList>(e);
                    zone.OnFamily(p => p.NotifyRedPacketList(packets));
                    return true;
                case TCPGameServerCmds.CMD_SPR_SEND_RED_PACKET:
                    zone.OnFamily(p => p.NotifySendRedPacketSucceed(n(0)));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPDATEBHBULLETIN:
                    zone.OnBangHuiBulletin(n(0));
                    return true;
            }
            // Returning false lets ProcessCmd try the next handler.
            return false;
        }
    }
}
