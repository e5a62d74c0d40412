using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The "become stronger" panel of the main menu; the HUD only tests whether it is the open one.
/// </summary>
public class BianQiangPart : UserControl
{
}
