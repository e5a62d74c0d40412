using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// What the role's activity icons read: the server's opening time and the micro-client gift.
    /// </summary>
    public partial class RoleData
    {
        /// <summary>
        /// When the server opened ("yyyy-MM-dd HH:mm:ss"): the days of the new-server activities
        /// count from its date.
        /// </summary>
        [ProtoMember(120)]
        public string KaiFuTime;

        /// <summary>
        /// The ID under which the micro-client gift was taken; 0 while it is not.
        /// </summary>
        [ProtoMember(121)]
        public int WeiDuanHaoLiTaskID;
    }
}
