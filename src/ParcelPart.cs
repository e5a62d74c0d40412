using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The bag: the canvas its message boxes open on.
/// </summary>
public class ParcelPart : UserControl
{
    public Canvas Container;
}
