using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// An escort under way.
    /// </summary>
    [ProtoContract]
    public class YaBiaoData
    {
        [ProtoMember(1)]
        public int YaBiaoID;
    }
}
