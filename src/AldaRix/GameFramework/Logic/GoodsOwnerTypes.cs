namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// Whose goods a tip shows: nobody's, or a reward of the system.
    /// </summary>
    public enum GoodsOwnerTypes
    {
        None,
        SysGifts,
    }
}
