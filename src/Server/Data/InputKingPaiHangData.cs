using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// One place of a top-up ranking: the account, its rank and the name of its highest role.
    /// </summary>
    [ProtoContract]
    public class InputKingPaiHangData
    {
        [ProtoMember(282)]
        public string UserID;
        [ProtoMember(283)]
        public int PaiHang;
        [ProtoMember(284)]
        public int MaxLevelRoleZoneID;
        [ProtoMember(285)]
        public string MaxLevelRoleName;
    }
}
