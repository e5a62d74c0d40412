using System;

namespace AldaRix.GameEngine.Network
{
    public delegate void SocketConnectEventHandler(object sender, SocketConnectEventArgs e);

    /// <summary>
    /// What happened on a connection. NetSocketType: 0 connect result (Error "Success" when it
    /// worked), 1 send failed, 2 sent, 3 disconnected by the other side, 4 reply (CmdID, fields, Data).
    /// </summary>
    public class SocketConnectEventArgs : EventArgs
    {
        public object RemoteEndPoint;
        public string Error = "Success";
        public int NetSocketType;
        public int CmdID;
        /// <summary>
        /// The reply's text split on ':'.
        /// </summary>
        public string[] fields = new string[0];
        /// <summary>
        /// The reply's body as received, for replies that are protobuf messages.
        /// </summary>
        public byte[] Data = new byte[0];
    }
}
