namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A sprite's PK mode, as the server's int.
    /// </summary>
    public enum GPKModes
    {
    }
}
