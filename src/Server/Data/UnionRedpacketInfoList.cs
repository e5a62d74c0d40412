using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The red packets sent in the guild.
    /// </summary>
    [ProtoContract]
    public class UnionRedpacketInfoList
    {
        [ProtoMember(180)]
        public List<UnionRedpacketInfo> List;
    }
}
