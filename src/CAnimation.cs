using AldaRix.GameEngine.SilverLight;

/// <summary>
/// An animated picture of the HUD made from its prefab (the auto-path and auto-fight markers): its
/// frames play on _Sprite.
/// </summary>
public class CAnimation : UserControl
{
    public UISprite _Sprite;
}
