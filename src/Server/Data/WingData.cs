using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The wing a role wears.
    /// </summary>
    [ProtoContract]
    public class WingData
    {
    }
}
