using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The short form of a role that a fake role carries.
    /// </summary>
    [ProtoContract]
    public class RoleDataMini
    {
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
    }
}
