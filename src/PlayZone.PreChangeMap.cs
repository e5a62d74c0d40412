using AldaRix.GameEngine.Logic;

public partial class PlayZone : BasePlayZone
{
    /// <summary>
    /// Asked before a request that leaves the map; true cancels the request. A change of map
    /// that is already on its way holds the next one back.
    /// </summary>
    public static bool OnPreChangeMap(int mapCode, int flag)
    {
        return Global.Data.WaitingForMapChange;
    }
}
