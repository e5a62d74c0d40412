/*
 * Protobuf contract for one buff entry, with six fields sent on the wire under tags 1 to 6.
 */
namespace Server.Data
{
    using Server.Tools;
    using ProtoBuf;
    [ProtoContract]
    public class BufferData
    {
        [ProtoMember(1)]
        public int BufferID;
        [ProtoMember(2)]
        public long StartTime;
        [ProtoMember(3)]
        public int BufferSecs;
        [ProtoMember(4)]
        public long BufferVal;
        [ProtoMember(5)]
        public int BufferType;
        [ProtoMember(6)]
        public int BufferValue;
        /// <summary>
        /// State has no ProtoMember attribute, so it is never serialized and starts at 1 unless
        /// code sets it locally.
        /// </summary>
        public int State = 1;
    }
}
