using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The HUD's instance box; its timer counts while TimerEnabled.
/// </summary>
public class GameFubenBoxMiniPart : UserControl
{
    public bool TimerEnabled;
}
