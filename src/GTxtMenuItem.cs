/// <summary>
/// An item of a GTxtMenuPart: text only, no back image.
/// </summary>
public class GTxtMenuItem : GMenuItem
{
}
