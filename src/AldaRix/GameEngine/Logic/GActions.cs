namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What a sprite is doing. The numbers are the action codes passed around as ints (2 = run, as in LinearMove(..., 2, ...)).
    /// </summary>
    public enum GActions
    {
        Stand = 0,
        Run = 2,
        Attack,
        Magic,
        Injured,
        Death,
    }
}
