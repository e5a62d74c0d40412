/*
 * Sends the big wheel's and the investment plan's requests, each only while the role is in play
 * and silently skipped otherwise. The first three requests carry the role ID alone. The award
 * request adds the plan ID and the day, so role 1001 asking for plan 2, day 3 sends "1001:2:3".
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Tools;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The big wheel's and the investment plan's requests: "roleID" and "roleID:id:day".
    /// </summary>
    public partial class TCPGame
    {
        public void SpriteQueryDaZhuanPan()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_QUERY_DAZHUANPAN);
        }

        public void SpriteDaZhuanPanChouJiang()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_DAZHUANPAN_CHOUJIANG);
        }

        public void SpriteQueryInverstmentPlan()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_QUERY_INVERSTMENT);
        }

        public void SpriteGetInverstmentAward(int id, int day)
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}:{1}:{2}", CurrentSession.RoleID, id, day), TCPGameServerCmds.CMD_SPR_GET_INVERSTMENT_AWARD);
        }
    }
}
