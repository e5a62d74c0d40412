/*
 * Runs A* with a SortedSet as the open list, ordered by estimated total cost. A dictionary keeps
 * the best known cost of each reached cell, and another keeps the cell it was reached from. The
 * path is rebuilt by walking those links back from end. Straight steps cost 10 and diagonal steps
 * 14.
 */
using System;
using System.Collections.Generic;
using AldaRix.Drawing;

namespace AldaRix.Tools.AStarEngine
{
    /// <summary>
    /// A* path finding on a map's obstruction grid ([gridX, gridY], 0 = walkable), eight
    /// directions, no corner cutting past a blocked cell.
    /// </summary>
    public static class AStar
    {
        /// <summary>
        /// Even d are straight steps and odd d are diagonals, for example d=1 is (+1,+1); the cost
        /// and the corner test depend on this order.
        /// </summary>
        private static readonly int[] DX = { 0, 1, 1, 1, 0, -1, -1, -1 };
        private static readonly int[] DY = { 1, 1, 0, -1, -1, -1, 0, 1 };

        /// <summary>
        /// The cells from start to end, both included; null when end cannot be reached.
        /// </summary>
        public static List<Point> FindPath(byte[,] obstruction, Point start, Point end)
        {
            int w = obstruction.GetLength(0), h = obstruction.GetLength(1);
            Func<int, int, bool> free = (x, y) => x >= 0 && y >= 0 && x < w && y < h && obstruction[x, y] == 0;
            // Only end is checked here; a blocked start is still expanded.
            if (!free(end.X, end.Y))
                return null;
            var cost = new Dictionary<Point, int> { { start, 0 } };
            var from = new Dictionary<Point, Point>();
            // Tuples sort by f, then X, then Y, so an entry can only be removed with the exact f
            // it was added with.
            var open = new SortedSet<(int, int, int)>();
            open.Add((Heuristic(start, end), start.X, start.Y));
            while (open.Count > 0)
            {
                var top = open.Min;
                open.Remove(top);
                Point cur = new Point(top.Item2, top.Item3);
                if (cur == end)
                {
                    var path = new List<Point> { cur };
                    while (from.TryGetValue(cur, out cur))
                        path.Insert(0, cur);
                    return path;
                }
                for (int d = 0; d < 8; d++)
                {
                    Point next = new Point(cur.X + DX[d], cur.Y + DY[d]);
                    // A diagonal needs both side cells free: going from (2,2) to (3,3) needs (3,2)
                    // and (2,3).
                    if (!free(next.X, next.Y) || (d % 2 == 1 && (!free(cur.X + DX[d], cur.Y) || !free(cur.X, cur.Y + DY[d]))))
                        continue;
                    int c = cost[cur] + (d % 2 == 1 ? 14 : 10);
                    int old;
                    if (cost.TryGetValue(next, out old))
                    {
                        if (old <= c)
                            continue;
                        open.Remove((old + Heuristic(next, end), next.X, next.Y));
                    }
                    cost[next] = c;
                    from[next] = cur;
                    open.Add((c + Heuristic(next, end), next.X, next.Y));
                }
            }
            return null;
        }

        private static int Heuristic(Point a, Point b)
        {
            int dx = Math.Abs(a.X - b.X), dy = Math.Abs(a.Y - b.Y);
            // With dx=3 and dy=1 this gives 30+4=34, the cost of two straight steps and one
            // diagonal.
            return 10 * Math.Max(dx, dy) + 4 * Math.Min(dx, dy);
        }
    }
}
