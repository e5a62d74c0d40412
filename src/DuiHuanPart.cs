using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The exchange window: its background at its size.
/// </summary>
public class DuiHuanPart : UserControl
{
    private void Start()
    {
        ShowBodyBackground();
    }
}
