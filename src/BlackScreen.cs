/// <summary>
/// The drama's black screen on the story UI.
/// </summary>
public static class BlackScreen
{
    /// <summary>FadeIn covers the screen, FadeOut uncovers it.</summary>
    public enum ScreenStatus
    {
        FadeIn,
        FadeOut,
    }
}
