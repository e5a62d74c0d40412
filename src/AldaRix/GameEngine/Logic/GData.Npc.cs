using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    public partial class GData
    {
        /// <summary>
        /// The NPC last clicked, as the server answered.
        /// </summary>
        public NPCData npcData;

        /// <summary>
        /// The leader's meditation state (GlobalDefine.MEDITATE_STATUS_…).
        /// </summary>
        public int MeditateState;
    }
}
