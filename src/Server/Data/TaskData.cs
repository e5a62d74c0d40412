using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A task the role is doing: its database row, the task, and its two counters.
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
    }
}
