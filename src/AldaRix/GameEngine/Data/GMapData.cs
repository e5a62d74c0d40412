using System.Collections.Generic;
using AldaRix.Drawing;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// A map: its size in pixels, its grid, its PK mode, where it is blocked and who stands where.
    /// </summary>
    public class GMapData
    {
        public int MapWidth;
        public int MapHeight;
        public int GridSizeX;
        public int GridSizeY;

        /// <summary>
        /// The map's PK mode, as the map file gives it.
        /// </summary>
        public int PKMode;

        /// <summary>
        /// Indexed [gridX, gridY]: 0 walkable, 1 blocked.
        /// </summary>
        public byte[,] fixedObstruction;

        public MapGrid _MapGrid;

        /// <summary>
        /// The safe region's x, y, width and height in map pixels, where no one fights.
        /// </summary>
        public int[] SafeRegion = new int[4];

        /// <summary>
        /// The skills and goods that cannot be used on this map.
        /// </summary>
        public List<int> ForbidMagics = new List<int>(), ForbidGoods = new List<int>();

        public bool InSafeRegion(Point p)
        {
            return p.X >= SafeRegion[0] && p.Y >= SafeRegion[1] && p.X < SafeRegion[0] + SafeRegion[2] && p.Y < SafeRegion[1] + SafeRegion[3];
        }

        /// <summary>
        /// Reads Resources/Map/{mapCode}.xml: the map's attributes and one Obstruction row of 0/1 per grid row.
        /// Null when there is no such map.
        /// </summary>
        public static GMapData Load(int mapCode)
        {
            XElement xml = Global.LoadXml("Map/" + mapCode);
            if (xml == null)
            {
                return null;
            }
            GMapData map = new GMapData();
            map.MapWidth = (int)xml.Attribute("Width");
            map.MapHeight = (int)xml.Attribute("Height");
            map.GridSizeX = (int)xml.Attribute("GridSizeX");
            map.GridSizeY = (int)xml.Attribute("GridSizeY");
            map.PKMode = (int)xml.Attribute("PKMode");
            map.ForbidMagics.AddRange(Global.String2IntArray((string)xml.Attribute("ForbidMagics") ?? "", ','));
            map.ForbidGoods.AddRange(Global.String2IntArray((string)xml.Attribute("ForbidGoods") ?? "", ','));
            if (xml.Attribute("SafeRegion") != null)
            {
                map.SafeRegion = Global.String2IntArray((string)xml.Attribute("SafeRegion"), ',');
            }
            int cols = (map.MapWidth + map.GridSizeX - 1) / map.GridSizeX;
            int rows = (map.MapHeight + map.GridSizeY - 1) / map.GridSizeY;
            map.fixedObstruction = new byte[cols, rows];
            int gridY = 0;
            foreach (XElement row in xml.Element("Obstruction").Elements("Row"))
            {
                string cells = row.Value.Trim();
                for (int gridX = 0; gridX < cols && gridX < cells.Length && gridY < rows; gridX++)
                {
                    map.fixedObstruction[gridX, gridY] = (byte)(cells[gridX] - '0');
                }
                gridY++;
            }
            map._MapGrid = new MapGrid(map.GridSizeX, map.GridSizeY);
            return map;
        }
    }
}
