using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The chat's friend picker: a button per role in sight; a pick raises ID 1 with its name in
/// m_strSelectedFriendName, the close button ID 0.
/// </summary>
public class ChatBoxFriendPart : UserControl
{
    public string m_strSelectedFriendName = "";

    protected override void InitializeComponent()
    {
        foreach (RoleData role in Global.Data.OtherRoles.Values)
        {
            string name = role.RoleName;
            AddChild<GButton>(name).MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                m_strSelectedFriendName = name;
                Notify(1);
            };
        }
        AddButton("CloseButton", 0);
    }
}
