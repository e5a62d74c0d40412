using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The game's guide panel: while it shows, NPC clicks go to it.
/// </summary>
public class PlayGameGuide : UserControl
{
    public static PlayGameGuide singleton;

    protected override void Awake()
    {
        singleton = this;
        base.Awake();
    }

    /// <summary>
    /// The guide is done once it has been closed.
    /// </summary>
    public bool IsComplete()
    {
        return !Visibility;
    }
}
