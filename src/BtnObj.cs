using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A tab button of the activity screen.
/// </summary>
public class BtnObj : UserControl
{
    public GButton m_BtnItem;
}
