namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The kind of a line of the game's information box.
    /// </summary>
    public enum GameInfoTypeIndexes
    {
        Normal,
        Error,
        Hot,
    }
}
