using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A role changed an equipment piece (EquipGoodsData) or its wing (MyWingData).
    /// </summary>
    [ProtoContract]
    public class ChangeEquipData
    {
        [ProtoMember(1)]
        public int RoleID;
        [ProtoMember(2)]
        public GoodsData EquipGoodsData;
        [ProtoMember(3)]
        public WingData MyWingData;
    }
}
