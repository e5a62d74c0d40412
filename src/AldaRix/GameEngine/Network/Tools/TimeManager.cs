using System;

namespace AldaRix.GameEngine.Network.Tools
{
    /// <summary>
    /// The server's clock as seen from here.
    /// </summary>
    public static class TimeManager
    {
        private static long offset;

        /// <summary>
        /// Milliseconds since 0001-01-01 (as DateTime counts), corrected by the server's time.
        /// </summary>
        public static long GetCorrectLocalTime()
        {
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + offset;
        }

        /// <summary>
        /// Takes the server's time from a reply that was pingMs on the way there and back.
        /// </summary>
        public static void SetServerTime(long serverTime, long pingMs)
        {
            offset = serverTime + pingMs / 2 - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }
    }
}
