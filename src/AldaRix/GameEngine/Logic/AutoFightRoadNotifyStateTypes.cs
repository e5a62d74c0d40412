namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The states of the automatic fight that the scene reports (StateNotifyEventArgs.state).
    /// </summary>
    public static class AutoFightRoadNotifyStateTypes
    {
        public const int Running = 0;
        public const int Stopped = 1;
    }
}
