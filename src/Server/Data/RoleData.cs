using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The role that is played, as the game server sends it when the game starts.
    /// </summary>
    [ProtoContract]
    public partial class RoleData
    {
        [ProtoMember(1)]
        public int RoleID;
        [ProtoMember(2)]
        public int MapCode;
        [ProtoMember(3)]
        public int Faction;
        [ProtoMember(4)]
        public int BigAwardID;
        [ProtoMember(5)]
        public int SongLiID;
        [ProtoMember(6)]
        public int curStoryId;
        [ProtoMember(7)]
        public string RoleName;
        [ProtoMember(8)]
        public int RoleSex;
        [ProtoMember(9)]
        public int Occupation;
        [ProtoMember(10)]
        public int Level;
        [ProtoMember(11)]
        public int ChangeLifeCount;
        [ProtoMember(12)]
        public long Experience;
        [ProtoMember(13)]
        public int LifeV;
        [ProtoMember(14)]
        public int MaxLifeV;
        [ProtoMember(15)]
        public int MagicV;
        [ProtoMember(16)]
        public int MaxMagicV;
        [ProtoMember(17)]
        public int AutoLifeV;
        [ProtoMember(18)]
        public int AutoMagicV;
        [ProtoMember(19)]
        public int DefaultSkillID;
        [ProtoMember(20)]
        public int PosX;
        [ProtoMember(21)]
        public int PosY;
        [ProtoMember(22)]
        public int RoleDirection;
        [ProtoMember(23)]
        public int BattleWhichSide;
        [ProtoMember(24)]
        public string BHName;
        [ProtoMember(25)]
        public int BHZhiWu;
        [ProtoMember(26)]
        public string OtherName;
        [ProtoMember(27)]
        public int PKMode;
        [ProtoMember(28)]
        public int PKValue;
        [ProtoMember(29)]
        public int BodyCode;
        [ProtoMember(30)]
        public int WeaponCode;
        [ProtoMember(31)]
        public int TeamID;
        [ProtoMember(32)]
        public int TeamLeaderRoleID;
        [ProtoMember(33)]
        public int HuangDiRoleID;
        [ProtoMember(34)]
        public int BattleNameIndex;
        [ProtoMember(35)]
        public int IsVIP;
        [ProtoMember(36)]
        public int JieriChengHao;
        [ProtoMember(37)]
        public long FSHuDunStart;
        [ProtoMember(38)]
        public int FSHuDunSeconds;
        [ProtoMember(39)]
        public long ZhongDuStart;
        [ProtoMember(40)]
        public int ZhongDuSeconds;
        [ProtoMember(41)]
        public long DSHideStart;
        [ProtoMember(42)]
        public List<BufferData> BufferDataList;
        [ProtoMember(43)]
        public List<GoodsData> GoodsDataList;
        [ProtoMember(44)]
        public List<SkillData> SkillDataList;
        [ProtoMember(45)]
        public WingData MyWingData;
        /// <summary>
        /// The name of the role's stall, empty when it keeps none.
        /// </summary>
        [ProtoMember(46)]
        public string StallName;
        /// <summary>
        /// Levels kept by index (RoleCommonUseIntParamsIndexs): achievement, meridians, martial arts …
        /// </summary>
        [ProtoMember(47)]
        public List<int> RoleCommonUseIntPamams;
        /// <summary>
        /// Above 0 when the role is the emperor's consort.
        /// </summary>
        [ProtoMember(48)]
        public int HuangHou;
        /// <summary>
        /// When the role was paralysed (ms), and for how long.
        /// </summary>
        [ProtoMember(49)]
        public long MaBiStart;
        [ProtoMember(50)]
        public int MaBiSeconds;
        [ProtoMember(51)]
        public int LoginNum;
        [ProtoMember(52)]
        public int VIPLevel;
        /// <summary>
        /// The escort the role runs, if any.
        /// </summary>
        [ProtoMember(53)]
        public YaBiaoData MyYaBiaoData;
    }
}
