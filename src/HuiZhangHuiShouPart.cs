using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The badge recycle window: its background at its size.
/// </summary>
public class HuiZhangHuiShouPart : UserControl
{
    private void Start()
    {
        ShowBodyBackground();
    }
}
