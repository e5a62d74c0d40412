namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The player's system settings.
    /// </summary>
    public class SysSettingData
    {
        public bool CloseGameMusic;
    }
}
