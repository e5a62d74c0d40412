namespace Server.Data
{
    /// <summary>
    /// Where a festival reward stands for the role: not reachable, claimable, claimed, or past its time.
    /// </summary>
    public enum JieriAwardGiftGainState
    {
        CanNotGain,
        CanGain,
        Gained,
        OverTime,
    }
}
