using AldaRix.GameEngine.SilverLight;

/// <summary>
/// An item of a GMenuPart: a button that shows its text; MenuItemID is what picking it means.
/// </summary>
public class GMenuItem : GButton
{
    public int MenuItemID;
}
