namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What the leader does on arriving at the end of a walk; passed as ints to the move methods.
    /// </summary>
    public enum ExtActionTypes
    {
        EXTACTION_NONE = 0,
        EXTACTION_NPCTALK = 1,
        EXTACTION_GOODSPACK = 3,
        EXTACTION_CAIJI = 4,
        EXTACTION_AUTOFIGHT = 6,
    }
}
