using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

/// <summary>
/// Where the server's answers to the HUD's requests come in.
/// </summary>
public partial class PlayZone
{
    /// <summary>
    /// The other role's attributes: "roleID:roleName:level:changeLifeCount:occupation:bhName:lifeV:maxLifeV".
    /// </summary>
    public void OnOtherAttrib(string[] fields)
    {
        ShowOtherAttributeWindow(fields);
    }

    /// <summary>
    /// A friend was added or changed.
    /// </summary>
    public void OnFriend(FriendData friend)
    {
        List<FriendData> friends = Global.Data.roleData.FriendDataList ?? (Global.Data.roleData.FriendDataList = new List<FriendData>());
        friends.RemoveAll(f => f.DbID == friend.DbID);
        friends.Add(friend);
        if (null != friendsPart)
        {
            friendsPart.GetNewData();
        }
    }

    /// <summary>
    /// The role found by name, for what it was looked up for.
    /// </summary>
    public void OnQueryIDByName(int roleID, string roleName, int queryType)
    {
        if (roleID <= 0)
        {
            return;
        }
        switch ((PlayZoneQueryRoleID)queryType)
        {
            case PlayZoneQueryRoleID.Attrib: GameInstance.Game.SpriteGetOtherAttrib(roleID); break;
            case PlayZoneQueryRoleID.Team: GameInstance.Game.SpriteTeam((int)TeamCmdTypes.Appy, roleID); break;
            case PlayZoneQueryRoleID.Join: GameInstance.Game.SpriteTeam((int)TeamCmdTypes.TeamConfirm, roleID); break;
            case PlayZoneQueryRoleID.Exchg: GameInstance.Game.SpriteGoodsExchange(roleID, 1, -1); break;
            case PlayZoneQueryRoleID.Market: ProcessMarketEvent((int)TradeTypes.PlayerTrade, roleID, roleName); break;
            case PlayZoneQueryRoleID.Queen: GameInstance.Game.SpriteAddHuangFei(roleID, roleName); break;
            case PlayZoneQueryRoleID.Prison: GameInstance.Game.SpriteSendToLaoFang(roleID, roleName); break;
        }
    }

    public void OnPaiHang(string[] fields)
    {
        if (null != topListPart)
        {
            topListPart.RefreshPaiHang(fields);
        }
    }

    /// <summary>
    /// The guild's details (and the role's own guild as the server has it).
    /// </summary>
    public void OnBangHuiDetail(BangHuiDetailData detail)
    {
        if (null != familyNewPart)
        {
            familyNewPart.NotifyBangHuiDetailData(detail);
        }
    }

    /// <summary>
    /// A reply for the open guild window.
    /// </summary>
    public void OnFamily(System.Action<FamilyNewPart> notify)
    {
        if (null != familyNewPart)
        {
            notify(familyNewPart);
        }
    }

    public void OnBangHuiMembers(List<BangHuiMemberData> members)
    {
        if (null != familyNewPart)
        {
            familyNewPart.NotifyBangHuiMemberDataList(members);
        }
    }

    public void OnBangHuiMemberZhiWu(int retCode, int bhid, int otherRoleID, int zhiWu)
    {
        if (null != familyNewPart)
        {
            familyNewPart.NotifyBangHuiMemberZhiWu(retCode, bhid, otherRoleID, zhiWu);
        }
    }

    /// <summary>
    /// A member left the guild; when it is the role itself, it has no guild any more.
    /// </summary>
    public void OnRemoveBangHuiMember(int retCode, int bhid, int otherRoleID)
    {
        if (retCode >= 0 && otherRoleID == Global.Data.roleData.RoleID)
        {
            Global.Data.roleData.Faction = 0;
            Global.Data.roleData.BHName = string.Empty;
            Global.Data.roleData.BHZhiWu = 0;
            CloseFamilyWindow();
            return;
        }
        if (null != familyNewPart)
        {
            familyNewPart.NotifyRemoveBangHuiMember(retCode, bhid, otherRoleID);
        }
    }

    /// <summary>
    /// The bulletin could not be changed (retCode below 0): the window shows the old one again.
    /// </summary>
    public void OnBangHuiBulletin(int retCode)
    {
        if (retCode < 0 && null != familyNewPart)
        {
            familyNewPart.NotifyResetFamilyNotice();
        }
    }
}
