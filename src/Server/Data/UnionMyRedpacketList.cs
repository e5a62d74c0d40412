using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The red packets the player holds and may send to the guild.
    /// </summary>
    [ProtoContract]
    public class UnionMyRedpacketList
    {
        [ProtoMember(180)]
        public List<UnionRedpacketInfo> List;
    }
}
