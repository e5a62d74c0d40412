/*
 * Carries a battle flag's life values, ID, level and name as a protobuf-net contract, each field
 * under its own numbered tag.
 */
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A battle flag on the map.
    /// </summary>
    [ProtoContract]
    public class JunQiData
    {
        /// <summary>
        /// The tag numbers, not the field names or their order, identify each value on the wire, so
        /// renumbering one breaks reading messages.
        /// </summary>
        [ProtoMember(1)]
        public int CurrentLifeV;
        [ProtoMember(2)]
        public int JunQiID;
        [ProtoMember(3)]
        public int JunQiLevel;
        [ProtoMember(4)]
        public int LifeV;
        [ProtoMember(5)]
        public string QiName;
    }
}
