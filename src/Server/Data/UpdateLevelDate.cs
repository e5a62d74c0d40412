/*
 * Holds one protobuf-serialized level reward entry: a level ID, an item list string, two currency
 * amounts, a claim condition with its value, and the claim state.
 */
using ProtoBuf;
namespace Server.Data
{
    [ProtoContract]
    public class UpdateLevelDate
    {
        /// <summary>
        /// Tag numbers identify fields on the wire, so renumbering breaks reading saved data.
        /// </summary>
        [ProtoMember(1)]
        public int ID;  // 等级编号
        [ProtoMember(2)]
        public string GoodsList;  // 奖励道具列表 
        [ProtoMember(3)]
        public int moJing;  // 墨晶奖励
        [ProtoMember(4)]
        public int bindMoney;  // 绑定金钱奖励
        [ProtoMember(5)]
        public string TiaoJian;  // 领取条件 
        [ProtoMember(6)]
        public int TiaoJianValue;  // 条件数值 
        [ProtoMember(7)]
        public UpLevelAwardGiftGainState state;  
      
    }
 
}
