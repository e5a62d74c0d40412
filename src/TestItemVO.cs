using AldaRix.GameEngine.Logic;

/// <summary>
/// An activity group: its tab (1 up) and the data of the group's head (none for a plain group).
/// </summary>
public class TestItemVO
{
    public int tab;
    public ActiveLinkData ItemData;
}
