/// <summary>
/// Where an icon's tip (GIcon.TipType) shows: DOWN puts it under the icon.
/// </summary>
public static class TipIconType
{
    public const int DOWN = 1;
}
