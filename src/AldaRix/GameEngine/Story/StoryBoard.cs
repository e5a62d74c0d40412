using System;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;

namespace AldaRix.GameEngine.Story
{
    /// <summary>
    /// A sprite's walk along a path of map points, one per sprite name: each frame moves the sprite
    /// on at its speed and turns it along the path; it stands again at the last point.
    /// </summary>
    public class StoryBoard
    {
        /// <summary>Map pixels a second at move speed 1.</summary>
        public const double RunSpeed = 400;

        private static readonly Dictionary<string, StoryBoard> boards = new Dictionary<string, StoryBoard>();
        private static int nextID;

        public int ID;
        public GSprite Sprite;
        public List<Point> Path;
        private int next = 1;
        private double x, y;

        /// <summary>Called once when the last point is reached.</summary>
        public Action<StoryBoard> Completed;

        public static StoryBoard Start(GSprite sprite, List<Point> path, Action<StoryBoard> completed)
        {
            StoryBoard board = new StoryBoard { ID = ++nextID, Sprite = sprite, Path = path, Completed = completed };
            board.x = sprite.Coordinate.X;
            board.y = sprite.Coordinate.Y;
            boards[sprite.Name] = board;
            sprite.Action = GActions.Run;
            return board;
        }

        public static bool ContainStoryBoard(string name)
        {
            return boards.ContainsKey(name);
        }

        public static StoryBoard Find(string name)
        {
            StoryBoard board;
            boards.TryGetValue(name, out board);
            return board;
        }

        /// <summary>Stops the walk where the sprite stands; returns its ID, or -1 if there was none.</summary>
        public static int Stop(string name)
        {
            StoryBoard board = Find(name);
            if (board == null)
                return -1;
            boards.Remove(name);
            board.Sprite.Action = GActions.Stand;
            return board.ID;
        }

        /// <summary>Moves every walking sprite on by dt seconds.</summary>
        public static void Run(float dt)
        {
            foreach (StoryBoard board in new List<StoryBoard>(boards.Values))
                board.Step(dt * RunSpeed * (board.Sprite.SpriteMoveSpeed > 0 ? board.Sprite.SpriteMoveSpeed : 1));
        }

        private void Step(double distance)
        {
            while (distance > 0 && next < Path.Count)
            {
                Point to = Path[next];
                double dx = to.X - x, dy = to.Y - y, len = Math.Sqrt(dx * dx + dy * dy);
                if (len > 0)
                    Sprite.Direction = (int)Global.GetDirectionByTan(to.X, to.Y, (int)x, (int)y);
                if (len <= distance)
                {
                    x = to.X;
                    y = to.Y;
                    distance -= len;
                    next++;
                }
                else
                {
                    x += dx * distance / len;
                    y += dy * distance / len;
                    distance = 0;
                }
            }
            Sprite.Coordinate = new Point((int)x, (int)y);
            if (next >= Path.Count && Find(Sprite.Name) == this)
            {
                Stop(Sprite.Name);
                if (Completed != null)
                    Completed(this);
            }
        }
    }
}
