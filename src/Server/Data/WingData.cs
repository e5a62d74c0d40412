using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The wing a role wears.
    /// </summary>
    [ProtoContract]
    public class WingData
    {
        /// <summary>
        /// The wing, its strengthening, and worn (above 0).
        /// </summary>
        [ProtoMember(1)]
        public int WingID;
        [ProtoMember(2)]
        public int ForgeLevel;
        [ProtoMember(3)]
        public int Using;
    }
}
