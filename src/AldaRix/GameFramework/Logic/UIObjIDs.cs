namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The things the guide waits on.
    /// </summary>
    public enum UIObjIDs
    {
        DecorationPlayEnd = 1,
        AutoPart,
        AutoPartStart,
        MUDuiHuanPart,
        MUDuiHuanPartListItemBtn,
    }
}
