namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Role occupations (0 zs, 1 fs, 2 gs).
    /// </summary>
    public enum ROLE_OCCUPATION_TYPES
    {
        ROLE_OCCUPATION_FS = 1,
    }
}
