using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// One stack of goods a role owns or wears.
    /// </summary>
    [ProtoContract]
    public class GoodsData
    {
        [ProtoMember(1)]
        public int Id;
        [ProtoMember(2)]
        public int GoodsID;
        [ProtoMember(3)]
        public int GCount;
    }
}
