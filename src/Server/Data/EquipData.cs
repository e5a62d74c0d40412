/*
 * Two protobuf reply contracts: the first names a left and a right item id, the second a single id
 * plus a wash index. Both return a result code, a binding flag and a washProps array under
 * matching tags.
 */
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EquipWashInheritResponse
    {
        [ProtoMember(1)]
        public int result;
        [ProtoMember(2)]
        public int leftId;
        [ProtoMember(3)]
        public int rightId;
        [ProtoMember(4)]
        public int binding;
        [ProtoMember(5)]
        public int[] washProps;
    }
    [ProtoContract]
    public class EquipWashResponse
    {
        /// <summary>
        /// Tag 1 here is washIndex, whereas in the first reply tag 1 is result, so the two messages
        /// are not interchangeable on the wire.
        /// </summary>
        [ProtoMember(1)]
        public int washIndex;
        [ProtoMember(2)]
        public int result;
        [ProtoMember(3)]
        public int id;
        [ProtoMember(4)]
        public int binding;
        [ProtoMember(5)]
        public int[] washProps;

    }
   
}
