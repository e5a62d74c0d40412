namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A colour as alpha, red, green and blue bytes.
    /// </summary>
    public struct ColorSL
    {
        public byte A;
        public byte R;
        public byte G;
        public byte B;

        public static ColorSL FromArgb(byte a, byte r, byte g, byte b)
        {
            return new ColorSL { A = a, R = r, G = g, B = b };
        }

        /// <summary>
        /// A colour from 0xAARRGGBB; with no alpha byte (0xRRGGBB) it is opaque.
        /// </summary>
        public static ColorSL ParseArgb(uint argb)
        {
            byte a = (byte)(argb >> 24);
            return FromArgb(a == 0 ? (byte)0xFF : a, (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
