using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The role's daily-task counts and its pickup filter (the flag the server keeps).
    /// </summary>
    public partial class RoleData
    {
        [ProtoMember(240)]
        public List<DailyTaskData> MyDailyTaskDataList;
        [ProtoMember(241)]
        public int AutoGetThingFlag;
    }
}
