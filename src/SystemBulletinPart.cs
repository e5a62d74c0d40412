using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The system's bulletin, 600 wide, over the top middle of the screen.
/// </summary>
public class SystemBulletinPart : UserControl
{
}
