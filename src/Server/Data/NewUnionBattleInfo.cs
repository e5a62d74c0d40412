using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The guild city war: the guild that holds the city and when the next battle starts.
    /// </summary>
    [ProtoContract]
    public class NewUnionBattleInfo
    {
        [ProtoMember(180)]
        public string OwnerBHName;
        [ProtoMember(181)]
        public string BattleTime;
        /// <summary>
        /// The guild funds a sign-up costs.
        /// </summary>
        [ProtoMember(182)]
        public int SignUpMoney;
    }
}
