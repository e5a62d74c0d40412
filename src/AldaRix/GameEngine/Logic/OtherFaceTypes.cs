namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Which portrait the locked target shows.
    /// </summary>
    public enum OtherFaceTypes
    {
        None,
        Other,
        Monster,
        BOSS,
        CAIJI,
    }
}
