using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A guild's details: name, leader, funds, notice, building levels and its officers.
    /// </summary>
    [ProtoContract]
    public class BangHuiDetailData
    {
        [ProtoMember(180)]
        public int BHID;
        [ProtoMember(181)]
        public string BHName;
        [ProtoMember(182)]
        public int ZoneID;
        [ProtoMember(183)]
        public int BZRoleID;
        [ProtoMember(184)]
        public string BZRoleName;
        [ProtoMember(185)]
        public int TotalNum;
        [ProtoMember(186)]
        public int TotalMoney;
        [ProtoMember(187)]
        public string BHBulletin;
        [ProtoMember(188)]
        public int IsVerify;
        [ProtoMember(189)]
        public int QiLevel;
        [ProtoMember(190)]
        public int JiTan;
        [ProtoMember(191)]
        public int JunXie;
        [ProtoMember(192)]
        public int GuangHuan;
        [ProtoMember(193)]
        public int TodayZhanGongForGold;
        [ProtoMember(194)]
        public int TodayZhanGongForDiamond;
        /// <summary>
        /// The members who hold a rank (RoleID, RoleName, BHZhiwu), the leader included.
        /// </summary>
        [ProtoMember(195)]
        public List<BangHuiMemberData> MgrItemList;
    }
}
