using AldaRix.Drawing;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// One leg of an automatic walk: the map and the point to reach on it.
    /// </summary>
    public class RoadItem
    {
        public int MapID;
        public Point ToPos;
    }
}
