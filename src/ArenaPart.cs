using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The arena window; needToOpenJunxian asks it to open its rank (junxian) page when it shows.
/// </summary>
public class ArenaPart : UserControl
{
    public static bool needToOpenJunxian;
}
