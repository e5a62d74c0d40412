namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// The paint of a part's background: a colour (0xAARRGGBB) or an image, by its address.
    /// </summary>
    public class Brush
    {
        public uint Color;
        public string ImageSource;
    }
}
