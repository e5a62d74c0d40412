using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A guild as the guild list shows it: name, leader, members and flag level.
    /// </summary>
    [ProtoContract]
    public class BangHuiItemData
    {
        [ProtoMember(1)]
        public int BHID;
        [ProtoMember(2)]
        public string BHName;
        [ProtoMember(3)]
        public string BZRoleName;
        [ProtoMember(4)]
        public int TotalNum;
        [ProtoMember(5)]
        public int QiLevel;
    }
}
