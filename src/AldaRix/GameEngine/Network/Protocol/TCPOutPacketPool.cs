/*
 * Holds a stack of packets to hand out again: the constructor fills it with capacity new ones, Pop
 * takes one or makes one when empty, Push returns one.
 */
using System.Collections.Generic;

namespace AldaRix.GameEngine.Network.Protocol
{
    /// <summary>
    /// Reuses sent packets.
    /// </summary>
    public class TCPOutPacketPool
    {
        private readonly Stack<TCPOutPacket> pool = new Stack<TCPOutPacket>();

        public TCPOutPacketPool(int capacity)
        {
            for (int i = 0; i < capacity; i++)
            {
                pool.Push(new TCPOutPacket());
            }
        }

        public TCPOutPacket Pop()
        {
            // Pop and Push both lock the stack, so threads can share one pool.
            lock (pool)
            {
                return pool.Count > 0 ? pool.Pop() : new TCPOutPacket();
            }
        }

        public void Push(TCPOutPacket packet)
        {
            lock (pool)
            {
                pool.Push(packet);
            }
        }
    }
}
