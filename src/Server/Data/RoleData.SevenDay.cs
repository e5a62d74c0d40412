using ProtoBuf;

namespace Server.Data
{
    public partial class RoleData
    {
        /// <summary>
        /// The day (1 to 7) of the role's seven-day goals: the tabs up to it open.
        /// </summary>
        [ProtoMember(260)]
        public int SevenDaysTargetCurrentDay;
    }
}
