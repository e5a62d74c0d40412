using System.Collections.Generic;
using System.Diagnostics;

namespace AldaRix.GameEngine.Network.Tools
{
    /// <summary>
    /// Measures the round trip of a request and its reply.
    /// </summary>
    public static class TCPPing
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static readonly Dictionary<int, long> sent = new Dictionary<int, long>();

        /// <summary>
        /// The last round trip in milliseconds, -1 before the first one.
        /// </summary>
        public static long LastPing = -1;

        public static void RecordSendCmd(int cmdID)
        {
            lock (sent)
            {
                sent[cmdID] = clock.ElapsedMilliseconds;
            }
        }

        /// <summary>
        /// Closes the round trip of cmdID; false when no send of it is open.
        /// </summary>
        public static bool RecordRecvCmd(int cmdID)
        {
            lock (sent)
            {
                if (!sent.TryGetValue(cmdID, out long at))
                {
                    return false;
                }
                sent.Remove(cmdID);
                LastPing = clock.ElapsedMilliseconds - at;
                return true;
            }
        }
    }
}
