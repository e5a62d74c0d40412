using AldaRix.Drawing;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// A light curtain of a story: its model's path and the four map points of the area it closes.
    /// </summary>
    public class GGuangMuData
    {
        public int ID;
        public string Path;
        public Point[] ZuDangs;
    }
}
