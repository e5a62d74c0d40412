using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The guild's store of donated building goods: goods ID to count.
    /// </summary>
    [ProtoContract]
    public class BangHuiBagData
    {
        [ProtoMember(180)]
        public Dictionary<int, int> GoodsDict;
    }
}
