namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The glows an icon can wear (GIcon.HintDecoType; -1 none).
    /// </summary>
    public enum HintDecoEnum
    {
        NextLevelWuXue = 0,
    }
}
