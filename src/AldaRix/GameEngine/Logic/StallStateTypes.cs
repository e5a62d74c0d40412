namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The local player's stall state; any other than none blocks moving.
    /// </summary>
    public enum StallStateTypes
    {
        STALL_NONE = 0,
    }
}
