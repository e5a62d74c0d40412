using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The attribute page of the character sheet.
/// </summary>
public class RoleAttributePart : UserControl
{
}
