namespace AldaRix.GameEngine.Network.Protocol
{
    /// <summary>
    /// Merge items that report their own event when merged.
    /// </summary>
    public enum GoodsMergeItemType
    {
        GOODSMERGEITEMTYPE_WinCLOTH = 1,
        GOODSMERGEITEMTYPE_TMPARMOUR = 2,
    }
}
