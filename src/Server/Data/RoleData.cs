using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The role that is played, as the game server sends it when the game starts.
    /// </summary>
    [ProtoContract]
    public class RoleData
    {
        [ProtoMember(1)]
        public int RoleID;
        [ProtoMember(2)]
        public int MapCode;
        [ProtoMember(3)]
        public int Faction;
        [ProtoMember(4)]
        public int BigAwardID;
        [ProtoMember(5)]
        public int SongLiID;
        [ProtoMember(6)]
        public int curStoryId;
    }
}
