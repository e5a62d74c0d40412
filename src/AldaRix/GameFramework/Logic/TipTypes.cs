namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// What a tip shows: the text of a goods.
    /// </summary>
    public enum TipTypes
    {
        GoodsText = 1,
    }

    /// <summary>
    /// Whose goods a tip shows: nobody's, or a gift of the system (a reward).
    /// </summary>
    public enum GoodsOwnerTypes
    {
        None,
        SysGifts,
    }
}
