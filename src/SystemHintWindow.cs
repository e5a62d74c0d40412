using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The system's hint windows: the canvas they open on.
/// </summary>
public static class SystemHintWindow
{
    public static Canvas Root;
}
