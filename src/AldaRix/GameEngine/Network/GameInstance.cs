namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The one connection to the game server.
    /// </summary>
    public static class GameInstance
    {
        public static TCPGame Game = new TCPGame();
    }
}
