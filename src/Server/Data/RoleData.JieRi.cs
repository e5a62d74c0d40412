using ProtoBuf;

namespace Server.Data
{
    public partial class RoleData
    {
        /// <summary>
        /// The role's guild contribution (war merit), spent in the guild exchange.
        /// </summary>
        [ProtoMember(286)]
        public int BangGong;
    }
}
