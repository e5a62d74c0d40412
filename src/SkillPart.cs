using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The skill page of the character sheet.
/// </summary>
public class SkillPart : UserControl
{
}
