namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// Where a guide hint stands from its target.
    /// </summary>
    public enum Dircetions
    {
        DR_UP = 0,
        DR_DOWN = 1,
    }
}
