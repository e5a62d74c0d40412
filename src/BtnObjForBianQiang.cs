using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A tab of the combat-power guide: its button and its stars.
/// </summary>
public class BtnObjForBianQiang : UserControl
{
    public GButton m_BtnItem;
    public UISprite star;
}
