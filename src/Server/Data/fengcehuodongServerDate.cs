namespace Server.Data
{
    /// <summary>
    /// The server's word on a closed-beta reward (type 1 level, 2 login): its state (0 not met,
    /// 1 claimed, 2 to claim), condition "a,b", reward and time span.
    /// </summary>
    public class fengcehuodongServerDate
    {
        public int type;
        public string state, condition, Award, stareTime, endTime;
    }
}
