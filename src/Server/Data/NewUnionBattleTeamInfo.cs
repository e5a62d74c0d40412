using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// The guilds signed up for the city war.
    /// </summary>
    [ProtoContract]
    public class NewUnionBattleTeamInfo
    {
        [ProtoMember(180)]
        public List<string> BHNames;
    }
}
