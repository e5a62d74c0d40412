using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The team requests waiting for an answer (Global.Data.TeamRequests), each with Accept (IDType 1)
/// and Refuse (IDType 2) raised with its row as Tag; Later raises IDType 10 and keeps them.
/// </summary>
public class Team_Part_Request : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("Later", 0, 10);
    }

    public void InitPartData()
    {
        Transform list = Global.ClearList(this, "Requests");
        foreach (TeamRequestData request in Global.Data.TeamRequests)
        {
            TeamRequestData answered = request;
            string text = StringUtil.substitute(4 == request.TeamCmd ? "{0} invites you to a team" : "{0} asks to join your team", request.OtherRoleName);
            TeamUIItem item = TeamUIItem.Make(list, request.OtherRoleID, request.TeamCmd, text);
            item.Button("Accept", delegate { Answer(answered, item, 1); });
            item.Button("Refuse", delegate { Answer(answered, item, 2); });
        }
    }

    private void Answer(TeamRequestData request, TeamUIItem item, int idType)
    {
        Global.Data.TeamRequests.Remove(request);
        if (null != DPSelectedItem)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = idType, Tag = item });
        }
        InitPartData();
    }

    /// <summary>
    /// Refuses every request still waiting.
    /// </summary>
    public void RefuseAllRequest()
    {
        foreach (TeamRequestData request in Global.Data.TeamRequests)
        {
            GameInstance.Game.SpriteTeam(5, request.OtherRoleID, 0);
        }
        Global.Data.TeamRequests.Clear();
    }
}
