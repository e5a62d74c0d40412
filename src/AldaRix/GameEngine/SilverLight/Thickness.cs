namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// Space round a part: left, top, right and bottom, in pixels.
    /// </summary>
    public struct Thickness
    {
        public double Left, Top, Right, Bottom;

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
