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
        /// <summary>
        /// Worn (above 0), where it is kept (0 the bag), its place in the bag, and bound to the role (above 0).
        /// </summary>
        [ProtoMember(4)]
        public int Using;
        [ProtoMember(5)]
        public int Site;
        [ProtoMember(6)]
        public int BagIndex;
        [ProtoMember(7)]
        public int Binding;
        /// <summary>
        /// The forge (strengthen) level and the excellence flags of worn equipment.
        /// </summary>
        [ProtoMember(220)]
        public int Forge_level;
        [ProtoMember(221)]
        public int ExcellenceInfo;
        /// <summary>
        /// Its addition level and the sum of its washed values.
        /// </summary>
        [ProtoMember(261)]
        public int AppendPropLev;
        [ProtoMember(262)]
        public int XiLianValue;
    }
}
