using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The tower instance page of the activity window, with its challenge button.
/// </summary>
public class PaTaFuBenPart : UserControl
{
    public GButton BtnTiaozhan;
}
