namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The occasions that start a guide (Config/SystemHelp.xml Mode).
    /// </summary>
    public enum SystemHelpModes
    {
        BeforeCompTask = 1,
        LeaveSafeArea = 2,
    }
}
