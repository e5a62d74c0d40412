using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// An escort cart on the map.
    /// </summary>
    [ProtoContract]
    public class BiaoCheData
    {
        [ProtoMember(1)]
        public int CurrentLifeV;
    }
}
