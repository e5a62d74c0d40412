namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The player's system settings.
    /// </summary>
    public class SysSettingData
    {
        public bool CloseGameMusic;

        /// <summary>
        /// Other players' roles are not drawn.
        /// </summary>
        public bool HideOtherRoles;

        /// <summary>
        /// The names of dropped goods packs are always shown.
        /// </summary>
        public bool ShowGoodsPackName;
    }
}
