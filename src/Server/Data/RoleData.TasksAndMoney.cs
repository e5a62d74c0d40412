using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The role's tasks: those it is doing, the last main task done, and whether it is a new player
    /// led by the guide (IsFlashPlayer); its money and bound money.
    /// </summary>
    public partial class RoleData
    {
        [ProtoMember(100)]
        public List<TaskData> TaskDataList;
        [ProtoMember(101)]
        public int CompletedMainTaskID;
        [ProtoMember(102)]
        public int IsFlashPlayer;
        [ProtoMember(103)]
        public int Money;
        [ProtoMember(104)]
        public int BoundMoney;
    }
}
