using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A task the role is doing: its database row, the task, its two counters, its star level and its awards.
    /// </summary>
    [ProtoContract]
    public class TaskData
    {
        [ProtoMember(1)]
        public int DbID;
        [ProtoMember(2)]
        public int DoingTaskID;
        [ProtoMember(3)]
        public int DoingTaskVal1;
        [ProtoMember(4)]
        public int DoingTaskVal2;
        [ProtoMember(5)]
        public int StarLevel;
        [ProtoMember(6)]
        public TaskAwardsData TaskAwards;
    }
}
