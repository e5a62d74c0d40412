using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A monster on the map, as the game server sends it.
    /// </summary>
    [ProtoContract]
    public partial class MonsterData
    {
        [ProtoMember(1)]
        public double LifeV;
        [ProtoMember(2)]
        public double MaxLifeV;
        [ProtoMember(3)]
        public double MagicV;
        [ProtoMember(4)]
        public double MaxMagicV;
        [ProtoMember(5)]
        public int PosX;
        [ProtoMember(6)]
        public int PosY;
        [ProtoMember(7)]
        public int RoleDirection;
        [ProtoMember(8)]
        public long ZhongDuStart;
        [ProtoMember(9)]
        public int ZhongDuSeconds;
        [ProtoMember(10)]
        public int RoleID;
        [ProtoMember(11)]
        public string RoleName;
        /// <summary>
        /// The monster's kind in the monster table.
        /// </summary>
        [ProtoMember(12)]
        public int ExtensionID;
        /// <summary>
        /// A MonsterTypes value.
        /// </summary>
        [ProtoMember(13)]
        public int MonsterType;
        /// <summary>
        /// The role a summoned monster or a gathering node belongs to.
        /// </summary>
        [ProtoMember(14)]
        public int MasterRoleID;
        [ProtoMember(15)]
        public int MonsterLevel;
    }
}
