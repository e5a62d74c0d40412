namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The states of the automatic walk that the scene reports (StateNotifyEventArgs.state).
    /// </summary>
    public static class AutoFindRoadNotifyStateTypes
    {
        public const int Running = 0;
        public const int Stopped = 1;
    }
}
