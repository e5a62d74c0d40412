namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Where a line of game information shows: the box only, or also as an error over the screen.
    /// </summary>
    public enum ShowGameInfoTypes
    {
        OnlyBox,
        ErrAndBox,
    }
}
