/*
 * Holds an integer X,Y pair compared by value: == and != compare both fields, Equals matches only
 * another Point, and the hash mixes X times 397 with Y.
 */
namespace AldaRix.Drawing
{
    /// <summary>
    /// A map position in pixels, or a grid cell.
    /// </summary>
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static bool operator ==(Point a, Point b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Point a, Point b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point && (Point)obj == this; }
        public override int GetHashCode() { return X * 397 ^ Y; }
        public override string ToString() { return X + "," + Y; }
    }
}
