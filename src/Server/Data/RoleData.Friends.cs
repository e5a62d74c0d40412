using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    public partial class RoleData
    {
        /// <summary>
        /// The role's friends, blocked roles and enemies.
        /// </summary>
        [ProtoMember(140)]
        public List<FriendData> FriendDataList;
    }
}
