using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The soul-item recycle window: its background at its size.
/// </summary>
public class HunQiHuiShouPart : UserControl
{
    private void Start()
    {
        ShowBodyBackground();
    }
}
