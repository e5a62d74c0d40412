using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The account and role that this client plays: set by the login and the game entry.
    /// </summary>
    public class Session
    {
        public string GameServerID = string.Empty;
        public string UserID = string.Empty;
        public string UserName = string.Empty;
        public string UserToken = string.Empty;
        public int UserIsAdult;
        public int RoleID;
        public int RoleRandToken;

        /// <summary>
        /// The same object as Global.Data.roleData.
        /// </summary>
        public RoleData roleData
        {
            get { return AldaRix.GameEngine.Logic.Global.Data.roleData; }
            set { AldaRix.GameEngine.Logic.Global.Data.roleData = value; }
        }
    }
}
