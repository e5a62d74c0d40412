using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A skill the role has learned; only a real one (isReal) can be cast.
    /// </summary>
    [ProtoContract]
    public class SkillData
    {
        [ProtoMember(1)]
        public int SkillID;
        [ProtoMember(2)]
        public int SkillLevel;
        [ProtoMember(3)]
        public bool isReal;
    }
}
