namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A brush of one colour (text and name colours).
    /// </summary>
    public class SolidColorBrush
    {
        public ColorSL Color;

        /// <summary>
        /// From 0xAARRGGBB, or 0xRRGGBB for an opaque colour.
        /// </summary>
        public SolidColorBrush(uint argb)
        {
            Color = ColorSL.ParseArgb(argb);
        }

        public SolidColorBrush(ColorSL color)
        {
            Color = color;
        }
    }
}
