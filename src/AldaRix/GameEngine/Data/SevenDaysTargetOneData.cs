namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// The server's word on one seven-day goal: its state (0 not met, 2 to claim, 1 claimed) and
    /// progress.
    /// </summary>
    public class SevenDaysTargetOneData
    {
        public int GoalID, state, completionProgress;
    }
}
