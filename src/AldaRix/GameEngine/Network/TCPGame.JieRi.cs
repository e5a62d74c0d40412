using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Tools;

namespace AldaRix.GameEngine.Network
{
    public partial class TCPGame
    {
        /// <summary>
        /// Asks today's top-up and the festival daily top-up rows already claimed.
        /// </summary>
        public void SpriteQueryJieriMeiRiChongZhi()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_QUERY_JIERI_MEIRICZ);
        }
    }
}
