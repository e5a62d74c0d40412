using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// Where the city war stands: 0 closed, 1 sign-up open, 2 fighting; and whether the player's
    /// guild has signed up.
    /// </summary>
    [ProtoContract]
    public class NewUnionBattleQueryState
    {
        [ProtoMember(180)]
        public int State;
        [ProtoMember(181)]
        public int IsSignUp;
    }
}
