using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The older guild overview; the guild window shows FamilyNewPart now, so no window holds this part.
/// </summary>
public class FamilyPart : UserControl
{
}
