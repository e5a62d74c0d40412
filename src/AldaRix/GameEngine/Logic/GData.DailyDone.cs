using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public partial class GData
    {
        /// <summary>
        /// How many times today the role did each daily must-do, by its link ID (Config/BaoDian.xml).
        /// </summary>
        public Dictionary<int, int> DailyDoneNums = new Dictionary<int, int>();
    }
}
