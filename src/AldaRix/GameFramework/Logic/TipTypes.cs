namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// What a tip shows.
    /// </summary>
    public enum TipTypes
    {
        GoodsText,
    }
}
