namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The type of the current map.
    /// </summary>
    public enum MapTypes
    {
    }
}
