using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A territory and the guild (BHID) that holds it.
    /// </summary>
    [ProtoContract]
    public class BangHuiLingDiItemData
    {
        [ProtoMember(1)]
        public int BHID;
    }
}
