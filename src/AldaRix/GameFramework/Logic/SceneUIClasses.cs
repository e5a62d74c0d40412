namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The kinds of map by the HUD they need.
    /// </summary>
    public enum SceneUIClasses
    {
        Normal = 0,
        ZhanMengCityWar = 1,
    }
}
