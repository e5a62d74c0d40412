using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// My team: its members (Global.Data.CurrentTeamData), each with a Chat button. Create raises ID 1
/// with the FreePick choice as GetThingOpt, Quit raises ID 2, and the AutoAgree setting raises ID 10
/// when it changes.
/// </summary>
public class Team_Part_MyTeam : UserControl
{
    protected override void InitializeComponent()
    {
        UICheckbox freePick = AddChild<UICheckbox>("FreePick");
        AddChild<GButton>("Create").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (null != DPSelectedItem)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 1, GetThingOpt = freePick.isChecked ? 1 : 0 });
            }
        };
        AddButton("Quit", 2);
        UICheckbox autoAgree = AddChild<UICheckbox>("AutoAgree");
        autoAgree.isChecked = Global.Data.AutoAgreeTeam;
        autoAgree.onStateChange = delegate(bool state)
        {
            Global.Data.AutoAgreeTeam = state;
            Notify(10);
        };
    }

    /// <summary>
    /// Shows the team as it is now.
    /// </summary>
    public void GetNewData()
    {
        Transform list = Global.ClearList(this, "Members");
        TeamData team = Global.Data.CurrentTeamData;
        if (null == team)
        {
            return;
        }
        foreach (TeamMemberData member in team.TeamRoles)
        {
            string name = member.RoleName;
            TeamUIItem item = TeamUIItem.Make(list, member.RoleID, 0, member.RoleID == team.LeaderRoleID ? name + " *" : name);
            item.Button("Chat", delegate { GetComponentInParent<TeamPart>().Chat(name); });
        }
    }
}
