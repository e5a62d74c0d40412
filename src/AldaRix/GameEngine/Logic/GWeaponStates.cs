namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Whether a sprite holds its weapons or has them taken off (put on its back in a safe region).
    /// </summary>
    public enum GWeaponStates
    {
        TakeOn = 0,
        TakeOff,
    }
}
