using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// What completing a task gives: experience, silver, money, star soul and bound diamonds.
    /// </summary>
    [ProtoContract]
    public class TaskAwardsData
    {
        [ProtoMember(1)]
        public long Experienceaward;
        [ProtoMember(2)]
        public int YinLiangaward;
        [ProtoMember(3)]
        public int Moneyaward;
        [ProtoMember(4)]
        public int XingHunaward;
        [ProtoMember(5)]
        public int BindYuanBaoaward;
    }
}
