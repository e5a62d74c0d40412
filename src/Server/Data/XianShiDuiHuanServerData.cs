using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The limited exchange: its dates and what is left of each offer.
    /// </summary>
    [ProtoContract]
    public class XianShiDuiHuanServerData
    {
        [ProtoMember(1)] public string startTime;
        [ProtoMember(2)] public string endTime;
        [ProtoMember(3)] public List<XianShiDuiHuanData> GoodsList = new List<XianShiDuiHuanData>();
    }

    /// <summary>
    /// An offer of the limited exchange: how many buys are left, and the goods when the server gives them.
    /// </summary>
    [ProtoContract]
    public class XianShiDuiHuanData
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int PurNum;
        [ProtoMember(3)] public GoodsData goodsData;
    }
}
