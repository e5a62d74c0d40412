using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public partial class GData
    {
        /// <summary>
        /// The keys of the leader's main quick-key bar (Super.InitMainQuickKeys).
        /// </summary>
        public List<QuickKeyItem> MainQuickKeyItems;
    }
}
