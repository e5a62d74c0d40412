using System.IO;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.Scene;
using ProtoBuf;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The receiving half: what the connection reports comes off its thread, is queued to the main
    /// thread and is handed, by command, to the code that takes that reply.
    /// </summary>
    public partial class TCPGame
    {
        private void SocketConnect(object sender, SocketConnectEventArgs e)
        {
            MainGame.QueueOnMainThread(delegate
            {
                if (sender == tcpClient)
                {
                    ProcessSocketEvent(e);
                }
            });
        }

        /// <summary>
        /// Runs on the main thread.
        /// </summary>
        public void ProcessSocketEvent(SocketConnectEventArgs e)
        {
            switch (e.NetSocketType)
            {
                case 0:
                    if (e.Error == "Success")
                    {
                        SpriteGetRoleList();
                    }
                    else
                    {
                        Debug.LogError("game server: connect failed, " + e.Error);
                    }
                    break;
                case 3:
                    GScene.ServerStopGame();
                    break;
                case 4:
                    ProcessCmd((TCPGameServerCmds)e.CmdID, e);
                    break;
            }
        }

        private static T Decode<T>(SocketConnectEventArgs e)
        {
            using (MemoryStream stream = new MemoryStream(e.Data))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        private void ProcessCmd(TCPGameServerCmds cmd, SocketConnectEventArgs e)
        {
            string[] fields = e.fields;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_HEART:
                    // The reply carries the server's time in milliseconds.
                    if (TCPPing.RecordRecvCmd(e.CmdID) && fields.Length > 0 && long.TryParse(fields[0], out long serverTime))
                    {
                        TimeManager.SetServerTime(serverTime, TCPPing.LastPing);
                    }
                    break;
                case TCPGameServerCmds.CMD_ROLE_LIST:
                    // Each field is one role, "roleID$roleName"; the first one is played.
                    int roleID;
                    if (fields.Length > 0 && int.TryParse(fields[0].Split('$')[0], out roleID) && roleID > 0)
                    {
                        CurrentSession.RoleID = roleID;
                        InitPlayGame();
                    }
                    else
                    {
                        Debug.LogError("game server: no role for this account (" + string.Join(":", fields) + ")");
                    }
                    break;
                case TCPGameServerCmds.CMD_INIT_GAME:
                    CurrentSession.roleData = Decode<RoleData>(e);
                    Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_PLAY_GAME);
                    break;
                case TCPGameServerCmds.CMD_PLAY_GAME:
                    // "roleID:randToken"
                    CurrentSession.RoleRandToken = int.Parse(fields[1]);
                    Global.Data.PlayGame = true;
                    break;
            }
        }
    }
}
