using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A member of a team.
    /// </summary>
    [ProtoContract]
    public class TeamMemberData
    {
        [ProtoMember(1)]
        public int RoleID;
        [ProtoMember(2)]
        public string RoleName;
    }
}
