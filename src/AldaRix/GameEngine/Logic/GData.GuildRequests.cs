using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The guild requests that the join-request window shows.
    /// </summary>
    public partial class GData
    {
        /// <summary>
        /// The applications to the role's guild and the invitations to the role, waiting for an
        /// answer.
        /// </summary>
        public List<BangHuiUIItem> BangHuiRequests = new List<BangHuiUIItem>();
    }
}
