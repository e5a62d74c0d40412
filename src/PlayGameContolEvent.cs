using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Tells that the player has opened a window of the game's controls.
/// </summary>
public class PlayGameContolEvent : UserControl
{
}
