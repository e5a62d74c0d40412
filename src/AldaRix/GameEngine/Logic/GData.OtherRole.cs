using System.Collections.Generic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The other player whose attributes window is open.
    /// </summary>
    public partial class GData
    {
        /// <summary>
        /// The other player as his attributes window shows him; null while it is closed.
        /// </summary>
        public RoleData OtherRoleData;

        /// <summary>
        /// The other player's meridian levels; null while his attributes window is closed.
        /// </summary>
        public List<int> OtherJingMaiDataList;
    }
}
