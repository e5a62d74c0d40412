using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A guild red packet: its sender, the diamonds in it and its state (0 not sent, 1 can be
    /// grabbed, 2 grabbed by the player or empty).
    /// </summary>
    [ProtoContract]
    public class UnionRedpacketInfo
    {
        [ProtoMember(180)]
        public int ID;
        [ProtoMember(181)]
        public string RoleName;
        [ProtoMember(182)]
        public int Money;
        [ProtoMember(183)]
        public int State;
    }
}
