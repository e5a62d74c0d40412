using AldaRix.GameEngine.Network;

namespace AldaRix.GameEngine.Logic
{
    public partial class GData
    {
        /// <summary>
        /// The account the player logged in with.
        /// </summary>
        public string UserID
        {
            get { return GameInstance.Game.CurrentSession.UserID; }
        }
    }
}
