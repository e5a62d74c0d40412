using System;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Story;
using AldaRix.Tools.AStarEngine;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The world scene's rules: map geometry, obstruction, routes, walks and the scene's objects.
    /// Directions count clockwise in eighths from map +Y: 0 +Y, 2 +X, 4 -Y, 6 -X.
    /// </summary>
    public static partial class Global
    {
        public static GMapData CurrentMapData;
        public static StallStateTypes g_StallStateType = StallStateTypes.STALL_NONE;
        public static bool DisableInput;
        public static bool IsMainCamera = true;
        public static UIJoystick Joystick;
        public static GSprite ViewSprite;

        #region geometry

        public static bool InCircle(Point p, Point center, double radius)
        {
            double dx = p.X - center.X, dy = p.Y - center.Y;
            return dx * dx + dy * dy <= radius * radius;
        }

        /// <summary>
        /// The direction (0..7) in which (x1, y1) lies seen from (x2, y2).
        /// </summary>
        public static double GetDirectionByTan(int x1, int y1, int x2, int y2)
        {
            double angle = Math.Atan2(x1 - x2, y1 - y2) * 180 / Math.PI;
            return ((int)Math.Round(angle / 45) + 8) % 8;
        }

        public static double GetDirectionByAspect(int x1, int y1, int x2, int y2)
        {
            return GetDirectionByTan(x1, y1, x2, y2);
        }

        /// <summary>
        /// The point distance away from pt1 toward pt2.
        /// </summary>
        public static Point GetExtensionPoint(Point pt1, Point pt2, int distance)
        {
            double dx = pt2.X - pt1.X, dy = pt2.Y - pt1.Y, len = Math.Sqrt(dx * dx + dy * dy);
            if (len == 0)
                return pt1;
            return new Point(pt1.X + (int)(dx * distance / len), pt1.Y + (int)(dy * distance / len));
        }

        public static Quaternion GetRotationByTwoPoint(Point from, Point to)
        {
            Vector3 forward = new Vector3(to.X - from.X, 0, to.Y - from.Y);
            return forward == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(forward, Vector3.up);
        }

        #endregion geometry

        #region obstruction and routes

        public static bool OnObstructionByGrid(Point grid, GMapData map)
        {
            byte[,] obs = map.fixedObstruction;
            return grid.X < 0 || grid.Y < 0 || grid.X >= obs.GetLength(0) || grid.Y >= obs.GetLength(1) || obs[grid.X, grid.Y] != 0;
        }

        public static bool OnObstruction(Point pt, GMapData map)
        {
            return OnObstructionByGrid(new Point(pt.X / map.GridSizeX, pt.Y / map.GridSizeY), map);
        }

        /// <summary>
        /// The cell itself when it is free, else the nearest free cell straight up, right, down or left of it.
        /// </summary>
        public static Point GetAGridPointIn4Direction(Point grid, byte[,] obstruction, GMapData map)
        {
            int max = Math.Max(obstruction.GetLength(0), obstruction.GetLength(1));
            for (int n = 0; n < max; n++)
            {
                foreach (Point p in new[] { new Point(grid.X, grid.Y + n), new Point(grid.X + n, grid.Y), new Point(grid.X, grid.Y - n), new Point(grid.X - n, grid.Y) })
                {
                    if (!OnObstructionByGrid(p, map))
                        return p;
                }
            }
            return grid;
        }

        /// <summary>
        /// The first free point step pixels up, right, down or left of pt inside the map; pt when none is.
        /// </summary>
        public static Point GetAPointIn4Direction(Point pt, int step, byte[,] obstruction, int mapWidth, int mapHeight, int gridSizeX, int gridSizeY)
        {
            foreach (Point p in new[] { new Point(pt.X, pt.Y + step), new Point(pt.X + step, pt.Y), new Point(pt.X, pt.Y - step), new Point(pt.X - step, pt.Y) })
            {
                int gx = p.X / gridSizeX, gy = p.Y / gridSizeY;
                if (p.X >= 0 && p.Y >= 0 && p.X < mapWidth && p.Y < mapHeight && gx < obstruction.GetLength(0) && gy < obstruction.GetLength(1) && obstruction[gx, gy] == 0)
                    return p;
            }
            return pt;
        }

        /// <summary>
        /// The legs of the way to pos on mapCode: one leg a map, each ending where the next map is
        /// entered. Only the current map is reachable here: another map gives no route.
        /// </summary>
        public static List<RoadItem> FindAutoRoadItems(int mapCode, Point pos)
        {
            if (mapCode != Data.roleData.MapCode)
                return null;
            return new List<RoadItem> { new RoadItem { MapID = mapCode, ToPos = pos } };
        }

        /// <summary>
        /// The map points of a walk from one point to another round the obstruction, from the
        /// centre of each cell on the way; null when the target cannot be reached.
        /// </summary>
        public static List<Point> FindPath(GMapData map, Point from, Point to)
        {
            List<Point> cells = AStar.FindPath(map.fixedObstruction, new Point(from.X / map.GridSizeX, from.Y / map.GridSizeY), new Point(to.X / map.GridSizeX, to.Y / map.GridSizeY));
            if (cells == null)
                return null;
            List<Point> path = new List<Point> { from };
            for (int n = 1; n < cells.Count - 1; n++)
                path.Add(new Point(cells[n].X * map.GridSizeX + map.GridSizeX / 2, cells[n].Y * map.GridSizeY + map.GridSizeY / 2));
            path.Add(to);
            return path;
        }

        public static string PathToString(List<Point> path)
        {
            return string.Join("|", path.ConvertAll(p => p.X + "_" + p.Y));
        }

        #endregion obstruction and routes

        #region walks

        public static bool FindMoveStroyboard(string name)
        {
            return StoryBoard.ContainStoryBoard(name);
        }

        public static object FindStoryboard(string name)
        {
            return StoryBoard.Find(name);
        }

        public static void RemoveStoryboard(string name)
        {
            StoryBoard.Stop(name);
        }

        public static int StopStoryboard(string name)
        {
            return StoryBoard.Stop(name);
        }

        #endregion walks

        #region joystick

        /// <summary>
        /// The joystick's direction in tenths of a turn's 36 steps (0 = map +Y, clockwise), -1 when released.
        /// </summary>
        public static int GetInput36Direction(UIJoystick joystick, out Vector2 position)
        {
            position = joystick.position;
            if (position == Vector2.zero)
                return -1;
            double angle = Math.Atan2(position.x, position.y) * 180 / Math.PI;
            return ((int)Math.Round(angle / 10) + 36) % 36;
        }

        public static int GetInputDirection(UIJoystick joystick, out Vector2 position)
        {
            position = joystick.position;
            if (position == Vector2.zero)
                return -1;
            return (int)GetDirectionByTan((int)(position.x * 100), (int)(position.y * 100), 0, 0);
        }

        /// <summary>
        /// True when the sprite's next cell in the 36-step direction is free.
        /// </summary>
        public static bool CanMoveByRay2(GSprite sprite, int dir36)
        {
            GMapData map = CurrentMapData;
            double rad = dir36 * 10 * Math.PI / 180;
            Point next = new Point(sprite.Coordinate.X + (int)(Math.Sin(rad) * map.GridSizeX), sprite.Coordinate.Y + (int)(Math.Cos(rad) * map.GridSizeY));
            return !OnObstruction(next, map);
        }

        #endregion joystick
    }
}
