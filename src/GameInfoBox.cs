using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The box of the game's information lines (GGameInfocs) on the HUD; the cursor keeps its shape
/// over it.
/// </summary>
public class GameInfoBox : UserControl
{
}
