// Stand-in for the game server's story side: it records that the role has seen the opening
// animation and keeps the story progress the client saves, so the next login goes on from it.
// Heartbeats are answered by the connection itself.
using AldaRix.GameEngine.Network.Protocol;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The story requests; false for a command that is not one of them.</summary>
        bool HandleStory(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_STARTCMDANIMATION:
                    // roleID
                    conn.Role.openingSeen = true;
                    return true;
                case TCPGameServerCmds.TCP_SAVE_STORY_CMD:
                    // roleID:storyID:isInit:deviceMode; a save never goes back
                    if (int.TryParse(f[1], out int id) && id > conn.Role.storyID)
                        conn.Role.storyID = id;
                    return true;
            }
            return false;
        }
    }
}
