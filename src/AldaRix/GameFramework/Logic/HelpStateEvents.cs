namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// What happened to a thing the guide waits on.
    /// </summary>
    public enum HelpStateEvents
    {
        Destory = 1,
        Actived,
        Inactived,
        Clicked,
    }
}
