using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A member of a guild as the member list shows it.
    /// </summary>
    [ProtoContract]
    public class BangHuiMemberData
    {
        [ProtoMember(180)]
        public int RoleID;
        [ProtoMember(181)]
        public int ZoneID;
        [ProtoMember(182)]
        public string RoleName;
        /// <summary>
        /// 0 member, 1 leader, 2 deputy, 3 left general, 4 right general.
        /// </summary>
        [ProtoMember(183)]
        public int BHZhiwu;
        [ProtoMember(184)]
        public int Level;
        [ProtoMember(185)]
        public int BangHuiMemberChangeLifeLev;
        [ProtoMember(186)]
        public int Occupation;
        [ProtoMember(187)]
        public int subOccupation;
        [ProtoMember(188)]
        public int BangHuiMemberCombatForce;
        /// <summary>
        /// 1 online, 0 offline.
        /// </summary>
        [ProtoMember(189)]
        public int OnlineState;
        [ProtoMember(190)]
        public int SkillLearnedNum;
        [ProtoMember(191)]
        public string ChengHao;
    }
}
