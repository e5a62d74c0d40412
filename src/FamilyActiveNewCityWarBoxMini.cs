using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The small box of the family city war.
/// </summary>
public class FamilyActiveNewCityWarBoxMini : UserControl
{
    /// <summary>
    /// Set when the war is left, so that the apply window shows again.
    /// </summary>
    public static bool s_IsShowFamilyCityWarApplyUI;
}
