namespace Server.Data
{
    /// <summary>
    /// A seven-day goal as the panel shows it: its config (id, day, category GoalType, text, the
    /// targets TypeGoal, the reward, which target ShowNums shows) and, from the server, its state
    /// and progress changNums, all as text.
    /// </summary>
    public class SevenDayGoalDate
    {
        public string id, day, GoalType, Describe, TypeGoal, Award, ShowNums, state, changNums;
    }
}
