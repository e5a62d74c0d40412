using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// An entry of the role's friend list: the other role's name and what it is to the role
    /// (FriendType, a FriendDataType); DbID is the entry's number on the server.
    /// </summary>
    [ProtoContract]
    public class FriendData
    {
        [ProtoMember(140)]
        public int DbID;
        [ProtoMember(141)]
        public string OtherRoleName;
        [ProtoMember(142)]
        public int FriendType;
    }
}
