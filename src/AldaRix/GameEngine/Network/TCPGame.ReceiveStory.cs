using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameFramework.Story;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The story replies: the server names the story the role is to play now.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// False for a command that is not one of them.
        /// </summary>
        private bool ProcessStoryCmd(PlayZone zone, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_PLAYSTORY:
                    // storyID
                    StoryController.PlayStory(int.Parse(fields[0]));
                    return true;
            }
            return false;
        }
    }
}
