using System.Collections.Generic;
using AldaRix.Drawing;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Grid helpers.
    /// </summary>
    public static class ChuanQiUtils
    {
        private static readonly int[] DX = { 0, 1, 1, 1, 0, -1, -1, -1 };
        private static readonly int[] DY = { 1, 1, 0, -1, -1, -1, 0, 1 };

        /// <summary>
        /// The count cells after grid in the direction (0..7), nearest first; with includeSelf, grid itself leads.
        /// </summary>
        public static List<Point> GetGridList(Point grid, int direction, int count, bool includeSelf, object tag)
        {
            List<Point> list = new List<Point>();
            if (includeSelf)
                list.Add(grid);
            for (int n = 1; n <= count; n++)
                list.Add(new Point(grid.X + DX[direction] * n, grid.Y + DY[direction] * n));
            return list;
        }
    }
}
