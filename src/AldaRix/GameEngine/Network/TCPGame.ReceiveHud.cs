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
                case TCPGameServerCmds.CMD_SPR_UPDATEBHBULLETIN:
                    zone.OnBangHuiBulletin(n(0));
                    return true;
            }
            return false;
        }
    }
}
