namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Fixed values of the game.
    /// </summary>
    public static class GlobalDefine
    {
        public const int MEDITATE_STATUS_STOP = 0;
    }
}
