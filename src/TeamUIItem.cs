using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// A row of the team windows: the other role it is about, and for a request its team command (4 an
/// invitation, any other an application).
/// </summary>
public class TeamUIItem : UserControl
{
    public int OtherRoleID;
    public int TeamCmd;

    /// <summary>
    /// A new row under list, named Role and the role's ID, showing the text.
    /// </summary>
    internal static TeamUIItem Make(Transform list, int otherRoleID, int teamCmd, string text)
    {
        GameObject row = new GameObject("Role" + otherRoleID);
        row.transform.parent = list;
        TeamUIItem item = row.AddComponent<TeamUIItem>();
        item.OtherRoleID = otherRoleID;
        item.TeamCmd = teamCmd;
        item.AddChild<UILabel>("Name").text = text;
        return item;
    }

    /// <summary>
    /// A button of the row that runs the action.
    /// </summary>
    internal void Button(string name, System.Action action)
    {
        AddChild<GButton>(name).MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            action();
        };
    }
}
