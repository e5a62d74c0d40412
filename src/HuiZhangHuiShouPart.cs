using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The badge recycle window: its background at its size.
/// </summary>
public class HuiZhangHuiShouPart : UserControl
{
    private void Start()
    {
        UISprite background = AddChild<UISprite>("Background");
        background.spriteName = BodyBackgroundURL.URL;
        background.width = (int)Width;
        background.height = (int)Height;
    }
}
