namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What the cursor waits to pick: an item to repair or an item to sell to the NPC.
    /// </summary>
    public enum CursorStatus
    {
        Normal = 0,
        MendEquWait = 1,
        MendSaleWait = 2,
    }
}
