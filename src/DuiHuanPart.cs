using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The exchange window: its background at its size.
/// </summary>
public class DuiHuanPart : UserControl
{
    private void Start()
    {
        UISprite background = AddChild<UISprite>("Background");
        background.spriteName = BodyBackgroundURL.URL;
        background.width = (int)Width;
        background.height = (int)Height;
    }
}
