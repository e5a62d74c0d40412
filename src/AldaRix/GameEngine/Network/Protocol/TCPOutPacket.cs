using System;
using System.Text;

namespace AldaRix.GameEngine.Network.Protocol
{
    /// <summary>
    /// One request on the wire. A frame is a 4-byte little-endian length of what follows, the
    /// 2-byte command and the body.
    /// </summary>
    public class TCPOutPacket
    {
        public const int HeaderSize = 6;

        public short PacketCmdID;

        private byte[] body = new byte[0];

        /// <summary>
        /// Takes count bytes of buf from offset as this packet's body.
        /// </summary>
        public bool FinalWriteData(byte[] buf, int offset, int count)
        {
            body = new byte[count];
            Buffer.BlockCopy(buf, offset, body, 0, count);
            return true;
        }

        /// <summary>
        /// The whole frame, header included.
        /// </summary>
        public byte[] GetPacketBytes()
        {
            byte[] frame = new byte[HeaderSize + body.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), body.Length + 2);
            BitConverter.TryWriteBytes(new Span<byte>(frame, 4, 2), PacketCmdID);
            Buffer.BlockCopy(body, 0, frame, HeaderSize, body.Length);
            return frame;
        }

        public static TCPOutPacket MakeTCPOutPacket(TCPOutPacketPool pool, string data, int cmdID)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            return MakeTCPOutPacket(pool, bytes, 0, bytes.Length, cmdID);
        }

        public static TCPOutPacket MakeTCPOutPacket(TCPOutPacketPool pool, byte[] data, int offset, int count, int cmdID)
        {
            TCPOutPacket packet = pool != null ? pool.Pop() : new TCPOutPacket();
            packet.PacketCmdID = (short)cmdID;
            packet.FinalWriteData(data, offset, count);
            return packet;
        }
    }
}
