using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A page of the server's guilds (the reply to CMD_SPR_GETBANGHUILIST) and how many there are.
    /// </summary>
    [ProtoContract]
    public class BangHuiListData
    {
        [ProtoMember(1)]
        public int TotalBangHuiItemNum;
        [ProtoMember(2)]
        public List<BangHuiItemData> BangHuiItemDataList;
    }
}
