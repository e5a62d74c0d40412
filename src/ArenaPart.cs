using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The arena window; needToOpenJunxian asks it to open its rank (junxian) page when it shows.
/// </summary>
public class ArenaPart : UserControl
{
    public static bool needToOpenJunxian;

    /// <summary>
    /// The role has just left the arena (its result is still to be closed).
    /// </summary>
    public static bool isLeaveArena;
}
