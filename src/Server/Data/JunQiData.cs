using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A battle flag on the map.
    /// </summary>
    [ProtoContract]
    public class JunQiData
    {
        [ProtoMember(1)]
        public int CurrentLifeV;
    }
}
