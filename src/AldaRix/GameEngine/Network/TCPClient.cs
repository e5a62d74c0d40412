/*
 * Connects to a server and reads replies on a background thread, passing raw bytes to TCPInPacket
 * and raising each reply it yields as an event. Sends run on the caller's thread under a lock and
 * give every packet back to the pool. The socket field is the shared state: Connect replaces it,
 * Disconnect clears it before closing, and the reader thread compares against it to tell a local
 * close from a remote one.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AldaRix.GameEngine.Network.Protocol;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// A connection to a server: connects in the background, sends frames and reads replies on its
    /// own thread. Everything that happens is raised through SocketConnect, from that thread.
    /// </summary>
    public class TCPClient
    {
        /// <summary>
        /// Volatile because the reader thread and sending threads read it while Connect and
        /// Disconnect swap it.
        /// </summary>
        private volatile Socket socket;
        private readonly object sendLock = new object();

        public TCPClient(int poolSize)
        {
            OutPacketPool = new TCPOutPacketPool(poolSize);
        }

        public TCPOutPacketPool OutPacketPool { get; private set; }

        public event SocketConnectEventHandler SocketConnect;

        public bool Connected
        {
            get { return socket != null && socket.Connected; }
        }

        public void Connect(string ip, int port)
        {
            // Any earlier socket is closed first; its reader thread then finds it is no longer
            // current and raises no disconnect.
            Disconnect();
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket = s;
            // The thread works on the captured s, not the field, so a later Connect cannot
            // redirect this loop.
            new Thread(() => Run(s, ip, port)) { IsBackground = true, Name = "TCPClient" }.Start();
        }

        private void Run(Socket s, string ip, int port)
        {
            try
            {
                s.Connect(ip, port);
            }
            catch (SocketException e)
            {
                Raise(new SocketConnectEventArgs { NetSocketType = 0, Error = e.SocketErrorCode.ToString() });
                return;
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed by Disconnect during the connect, so nothing is reported.
                return;
            }
            Raise(new SocketConnectEventArgs { NetSocketType = 0, RemoteEndPoint = s.RemoteEndPoint });
            TCPInPacket reader = new TCPInPacket();
            byte[] buffer = new byte[8192];
            try
            {
                while (true)
                {
                    // A return of 0 means the other side closed the connection, which ends the
                    // loop.
                    int n = s.Receive(buffer);
                    if (n <= 0)
                    {
                        break;
                    }
                    // Each body the reader calls back with becomes a reply event, with fields
                    // being the body decoded as UTF-8 and split on ':'.
                    reader.WriteData(buffer, 0, n, (cmd, body) => Raise(new SocketConnectEventArgs
                    {
                        NetSocketType = 4,
                        RemoteEndPoint = s.RemoteEndPoint,
                        CmdID = cmd,
                        Data = body,
                        fields = Encoding.UTF8.GetString(body).Split(':'),
                    }));
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
            // Disconnect takes the socket away first, so only a close by the other side is reported.
            if (socket == s)
            {
                Raise(new SocketConnectEventArgs { NetSocketType = 3, Error = "Disconnected" });
            }
        }

        /// <summary>
        /// Sends the packet's frame and gives the packet back to the pool. Raises 2 when sent, 1 when
        /// there is no connection or the send fails.
        /// </summary>
        public bool SendData(TCPOutPacket packet)
        {
            bool sent = false;
            try
            {
                // Taken once into a local so a concurrent Disconnect cannot null it between the
                // check and the send.
                Socket s = socket;
                if (s != null && s.Connected)
                {
                    // Keeps frames sent from different threads from interleaving on the stream.
                    lock (sendLock)
                    {
                        s.Send(packet.GetPacketBytes());
                    }
                    sent = true;
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
            // The packet goes back to the pool whether or not it was sent, so callers must not
            // reuse it afterwards.
            OutPacketPool.Push(packet);
            Raise(new SocketConnectEventArgs { NetSocketType = sent ? 2 : 1, CmdID = packet.PacketCmdID, Error = sent ? "Success" : "SendFailed" });
            return sent;
        }

        /// <summary>
        /// Closes the connection from this side; no disconnect (3) is raised for it.
        /// </summary>
        public void Disconnect()
        {
            Socket s = socket;
            // Cleared before closing so Run's final check sees a different socket and stays
            // silent.
            socket = null;
            if (s != null)
            {
                try
                {
                    s.Shutdown(SocketShutdown.Both);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
                s.Close();
            }
        }

        public void Destroy()
        {
            Disconnect();
            // Removing the handlers means a reader thread still shutting down raises nothing more.
            SocketConnect = null;
        }

        private void Raise(SocketConnectEventArgs e)
        {
            // Copied once so a Destroy on another thread cannot null the event between the check
            // and the call.
            SocketConnectEventHandler handler = SocketConnect;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
