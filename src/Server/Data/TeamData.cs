using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The team the role is in: its leader and its members.
    /// </summary>
    [ProtoContract]
    public class TeamData
    {
        [ProtoMember(1)]
        public int TeamID;
        [ProtoMember(2)]
        public int LeaderRoleID;
        [ProtoMember(3)]
        public List<TeamMemberData> TeamRoles = new List<TeamMemberData>();
    }
}
