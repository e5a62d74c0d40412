using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The task mark an NPC shows (NPCTaskStates as a number).
    /// </summary>
    [ProtoContract]
    public class NPCTaskState
    {
        [ProtoMember(1)]
        public int TaskState;
    }
}
