using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// An NPC that appears on a map: its description as XML (RoleString) and where it stands.
    /// </summary>
    [ProtoContract]
    public class NPCRole
    {
        [ProtoMember(1)]
        public string RoleString;
        [ProtoMember(2)]
        public int MapCode;
        [ProtoMember(3)]
        public int PosX;
        [ProtoMember(4)]
        public int PosY;
        [ProtoMember(5)]
        public int Dir;
    }
}
