using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The players near who are in no team (Global.Data.OtherRoles), each with an Invite button (which
/// makes a team first when the role has none) and a Chat button.
/// </summary>
public class Team_Part_NearPlayer : UserControl
{
    /// <summary>
    /// Shows the players near as they are now.
    /// </summary>
    public void ResetGetNewData()
    {
        Transform list = Global.ClearList(this, "Players");
        foreach (RoleData role in Global.Data.OtherRoles.Values)
        {
            if (role.TeamID <= 0)
            {
                int roleID = role.RoleID;
                string name = role.RoleName;
                TeamUIItem item = TeamUIItem.Make(list, roleID, 3, name);
                item.Button("Invite", delegate
                {
                    if (null == Global.Data.CurrentTeamData)
                    {
                        GameInstance.Game.SpriteTeam(1, 0, 0);
                    }
                    GameInstance.Game.SpriteTeam(3, roleID);
                });
                item.Button("Chat", delegate { GetComponentInParent<TeamPart>().Chat(name); });
            }
        }
    }
}
