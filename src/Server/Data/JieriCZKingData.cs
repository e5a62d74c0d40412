using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The festival top-up king: the ranking and whether this role has claimed its reward.
    /// </summary>
    [ProtoContract]
    public class JieriCZKingData
    {
        [ProtoMember(280)]
        public List<InputKingPaiHangData> ListPaiHang;
        [ProtoMember(281)]
        public int State;
    }
}
