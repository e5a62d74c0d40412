using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// One entry of the guild's event log: when, who, and what happened.
    /// </summary>
    [ProtoContract]
    public class ZhanMengShiJianData
    {
        [ProtoMember(180)]
        public string CreateTime;
        [ProtoMember(181)]
        public string RoleName;
        /// <summary>
        /// What happened; the text is the language entry ZhanMengShiJian_{type} with SubValue.
        /// </summary>
        [ProtoMember(182)]
        public int ShiJianType;
        [ProtoMember(183)]
        public int SubValue;
    }
}
