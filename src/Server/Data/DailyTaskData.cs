using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The role's count of the day for a class of daily task, and the extra ones it bought.
    /// </summary>
    [ProtoContract]
    public class DailyTaskData
    {
        [ProtoMember(1)]
        public int TaskClass;
        [ProtoMember(2)]
        public int RecNum;
        [ProtoMember(3)]
        public int ExtNum;
    }
}
