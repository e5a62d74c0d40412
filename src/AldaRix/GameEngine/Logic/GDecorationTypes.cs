namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// How a decoration plays: looping until removed, or removing itself when played.
    /// </summary>
    public enum GDecorationTypes
    {
        Loop = 0,
        AutoRemove,
    }
}
