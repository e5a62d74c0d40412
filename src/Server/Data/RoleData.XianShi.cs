using ProtoBuf;

namespace Server.Data
{
    public partial class RoleData
    {
        /// <summary>The diamonds, the new-role gift step reached and when it was reached (ms).</summary>
        [ProtoMember(300)] public int UserMoney;
        [ProtoMember(301)] public int NewStep;
        [ProtoMember(302)] public long StepTime;
    }
}
