using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Network.Tools
{
    /// <summary>
    /// A countdown to an end time on the server's clock, in ms.
    /// </summary>
    public class TimeProcess
    {
        private long endMs;

        public TimeProcess(long endMs)
        {
            this.endMs = endMs;
        }

        public long GetEndMs()
        {
            return endMs;
        }

        /// <summary>
        /// The server's time now, in ms.
        /// </summary>
        public long GetCurrentTimeMs()
        {
            return Global.GetCorrectLocalTime();
        }
    }
}
