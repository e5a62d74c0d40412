namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The state that the treasure house's window shows.
    /// </summary>
    public partial class GData
    {
        /// <summary>
        /// The role's golden-egg points, as the server last sent them.
        /// </summary>
        public int ZaJinDanJiFen;
    }
}
