/// <summary>
/// The HUD's activity icons by kind; Global.GetIconsMinLevel gives the level each shows from.
/// </summary>
public static class TipIconHelper
{
    public enum IconType
    {
        WEIDUAN_GIFT = 0,
        BAOKU_GIFT = 1,
        XINQU_GIFT = 2,
    }
}
