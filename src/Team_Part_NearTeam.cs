using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The teams near: the leaders among the roles on the map (Global.Data.OtherRoles), each with an
/// Apply button that asks to join the team.
/// </summary>
public class Team_Part_NearTeam : UserControl
{
    /// <summary>
    /// Shows the teams near as they are now.
    /// </summary>
    public void ResetGetNewData()
    {
        Transform list = Global.ClearList(this, "Teams");
        foreach (RoleData role in Global.Data.OtherRoles.Values)
        {
            if (role.TeamID > 0 && role.TeamLeaderRoleID == role.RoleID)
            {
                int leaderID = role.RoleID;
                TeamUIItem.Make(list, leaderID, 4, role.RoleName).Button("Apply", delegate { GameInstance.Game.SpriteTeam(4, leaderID); });
            }
        }
    }
}
