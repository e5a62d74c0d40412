using System.Collections.Generic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The state that the bag, storage, team and line windows show.
    /// </summary>
    public partial class GData
    {
        /// <summary>
        /// The goods of the portable storage, of the golden-egg storage and of the pet storage, as
        /// the server last sent them; null until then.
        /// </summary>
        public List<GoodsData> PortableGoodsDataList, JinDanGoodsDataList, JingLingGoodsDataList;

        /// <summary>
        /// The lines of this server as the server last sent them, the one the role is on, and the one
        /// the player picked to change to.
        /// </summary>
        public List<int> ServerLineIDs;
        public int CurrentLineID, ChangeToLineID;

        /// <summary>
        /// The team invitations and applications waiting for an answer.
        /// </summary>
        public List<TeamRequestData> TeamRequests = new List<TeamRequestData>();

        /// <summary>
        /// Answer team invitations with yes by themselves (a system setting).
        /// </summary>
        public bool AutoAgreeTeam;

        /// <summary>
        /// The errors the client met, for the error window.
        /// </summary>
        public List<string> AppErrMessages = new List<string>();
    }
}
