using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The tips shown over the UI: the goods tip that is up.
/// </summary>
public static class GTipServiceEx
{
    public static UserControl GGoodTipsPart;
}
