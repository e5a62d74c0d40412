namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A paint of an image, by its address.
    /// </summary>
    public class ImageBrush
    {
        public string ImageSource;

        public ImageBrush(string imageSource)
        {
            ImageSource = imageSource;
        }
    }
}
