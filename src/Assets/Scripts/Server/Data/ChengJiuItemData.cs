/*
 * Protobuf-serialized record carrying a chengjiu id, status and award, keyed on the wire by field
 * numbers 1 to 3.
 */
using ProtoBuf;

namespace Assets.Scripts.Server.Data
{
    [ProtoContract]
    public class ChengJiuItemData
    {
         
        [ProtoMember(1)]
        public uint chengjiuId;
        [ProtoMember(2)]
        public int chengjiuStatus;
        [ProtoMember(3)]
        public uint chengjiuAward;
    }
}
