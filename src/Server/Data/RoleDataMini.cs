/*
 * Carries a short form of a role through protobuf-net: position, facing, life and magic, identity,
 * level, rebirth count, class, sex and team, each field keyed by its ProtoMember tag.
 */
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The short form of a role that a fake role carries.
    /// </summary>
    [ProtoContract]
    public partial class RoleDataMini
    {
        /// <summary>
        /// Tags run 1 to 14 in this class's own order, not RoleData's (there RoleID is 1 and PosX
        /// 20), and changing a tag stops older serialized data from reading into that field.
        /// </summary>
        [ProtoMember(1)]
        public int PosX;
        [ProtoMember(2)]
        public int PosY;
        [ProtoMember(3)]
        public int RoleDirection;
        [ProtoMember(4)]
        public int LifeV;
        [ProtoMember(5)]
        public int RoleID;
        [ProtoMember(6)]
        public string RoleName;
        [ProtoMember(7)]
        public int Level;
        [ProtoMember(8)]
        public int ChangeLifeCount;
        [ProtoMember(9)]
        public int MaxLifeV;
        [ProtoMember(10)]
        public int MagicV;
        [ProtoMember(11)]
        public int MaxMagicV;
        [ProtoMember(12)]
        public int Occupation;
        [ProtoMember(13)]
        public int RoleSex;
        [ProtoMember(14)]
        public int TeamID;
    }
}
