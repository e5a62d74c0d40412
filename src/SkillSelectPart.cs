using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The skill choice panel, while it is made.
/// </summary>
public class SkillSelectPart : UserControl
{
    public static SkillSelectPart _Instance;

    protected override void Awake()
    {
        _Instance = this;
        base.Awake();
    }
}
