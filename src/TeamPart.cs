using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The team window: my team, the teams near and the players near. Close raises IDType -10; a chat
/// asked for in a page raises IDType 1 with the role's name as Title.
/// </summary>
public class TeamPart : UserControl
{
    public Team_Part_MyTeam teamPartMyTeam;
    public Team_Part_NearTeam teamPartNearTeam;
    public Team_Part_NearPlayer teamPartNearPlayer;

    protected override void InitializeComponent()
    {
        AddButton("Close", 0, -10);
    }

    /// <summary>
    /// Fills the three pages.
    /// </summary>
    public void InitData()
    {
        teamPartMyTeam.GetNewData();
        teamPartNearTeam.ResetGetNewData();
        teamPartNearPlayer.ResetGetNewData();
    }

    /// <summary>
    /// Raises the chat with that role.
    /// </summary>
    internal void Chat(string roleName)
    {
        if (null != DPSelectedItem)
        {
            DPSelectedItem(this, new AldaRix.GameFramework.Logic.DPSelectedItemEventArgs { IDType = 1, Title = roleName });
        }
    }
}
