using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Network.Protocol
{
    /// <summary>
    /// Reads frames (see TCPOutPacket) out of the bytes as they arrive, however they are split.
    /// </summary>
    public class TCPInPacket
    {
        public const int MaxFrame = 4 * 1024 * 1024;

        private readonly List<byte> buffer = new List<byte>();

        /// <summary>
        /// Adds received bytes and hands on each whole frame, as (command, body).
        /// </summary>
        public void WriteData(byte[] data, int offset, int count, Action<int, byte[]> onFrame)
        {
            buffer.AddRange(new ArraySegment<byte>(data, offset, count));
            while (buffer.Count >= TCPOutPacket.HeaderSize)
            {
                byte[] head = buffer.GetRange(0, TCPOutPacket.HeaderSize).ToArray();
                int length = BitConverter.ToInt32(head, 0);
                if (length < 2 || length > MaxFrame)
                {
                    throw new InvalidOperationException("bad frame length " + length);
                }
                if (buffer.Count < 4 + length)
                {
                    break;
                }
                int cmd = BitConverter.ToInt16(head, 4);
                byte[] body = buffer.GetRange(TCPOutPacket.HeaderSize, length - 2).ToArray();
                buffer.RemoveRange(0, 4 + length);
                onFrame(cmd, body);
            }
        }
    }
}
