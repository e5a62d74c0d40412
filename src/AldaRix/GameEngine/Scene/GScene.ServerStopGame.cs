using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        /// <summary>
        /// The server's connection is gone: play stops.
        /// </summary>
        public static void ServerStopGame()
        {
            Global.Data.PlayGame = false;
        }
    }
}
