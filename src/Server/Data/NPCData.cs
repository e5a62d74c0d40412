using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The server's answer to a click on an NPC: which NPC, where, and the tasks it offers.
    /// </summary>
    [ProtoContract]
    public class NPCData
    {
        [ProtoMember(1)]
        public int MapCode;
        [ProtoMember(2)]
        public int RoleID;
        [ProtoMember(3)]
        public int NPCID;
        [ProtoMember(4)]
        public List<int> NewTaskIDs;
        [ProtoMember(5)]
        public int ExtensionID;
    }
}
