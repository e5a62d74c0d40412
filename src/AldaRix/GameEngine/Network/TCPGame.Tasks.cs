using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Tools;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The task windows' requests.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// Asks for the role's battle daily tasks and their progress.
        /// </summary>
        public void SpriteGetBattleTasks()
        {
            if (!Global.Data.PlayGame)
                return;
            Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_SPR_GET_BATTLE_TASKS);
        }
    }
}
