using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The game's state on this client.
    /// </summary>
    public class GData
    {
        /// <summary>
        /// True from the game server's go-ahead to play until the connection is lost; requests are
        /// sent only while it is true.
        /// </summary>
        public bool PlayGame;

        public RoleData roleData = new RoleData();

        /// <summary>
        /// The server list of the login.
        /// </summary>
        public XuanFuServerData ServerData;

        public SysSettingData SysSetting = new SysSettingData();

        /// <summary>
        /// A request to leave the map is on its way and the new map is not entered yet.
        /// </summary>
        public bool WaitingForMapChange;

        public string TW_PAY_ProductID;
        public string TW_PAY_ProductDest;
        public string TW_PAY_ProductAmounat;
        public string TW_pay_googleSku;
    }
}
