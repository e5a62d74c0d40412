// Stand-in for the game server's story side: at entry it tells the role the next story of the
// data's list it has not seen, records that the opening animation was seen, and keeps the story
// progress the client saves, so the next entry goes on from it. Heartbeats are answered by the
// connection itself.
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The first story of the list after the role's saved one, if any, plays now.</summary>
        void StoryOnEnter(GameTcpServer.Connection conn)
        {
            int next = data.stories.FirstOrDefault(id => id > conn.Role.storyID);
            if (next > 0) conn.Reply(TCPGameServerCmds.CMD_SPR_PLAYSTORY, next.ToString());
        }

        /// <summary>The story requests; false for a command that is not one of them.</summary>
        bool HandleStory(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_STARTCMDANIMATION:
                    // roleID: nothing to keep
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
