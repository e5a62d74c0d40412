using AldaRix.GameEngine.SilverLight;

/// <summary>
/// An animation prefab of the HUD (the auto-travel and auto-fight markers): its picture.
/// </summary>
public class CAnimation : UserControl
{
    public UISprite _Sprite;
}
