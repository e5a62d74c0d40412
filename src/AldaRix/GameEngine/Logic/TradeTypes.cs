namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The kinds of market trade: with a player at his stall.
    /// </summary>
    public enum TradeTypes
    {
        PlayerTrade = 0,
    }
}
