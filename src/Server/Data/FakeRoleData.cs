using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A role the server shows in a player's place: FakeRoleType 1 keeps a stall, an NPC type talks like an NPC.
    /// </summary>
    [ProtoContract]
    public class FakeRoleData
    {
        [ProtoMember(1)]
        public int FakeRoleID;
        [ProtoMember(2)]
        public int FakeRoleType;
        [ProtoMember(3)]
        public int ToExtensionID;
        [ProtoMember(4)]
        public RoleDataMini MyRoleDataMini;
    }
}
