/// <summary>
/// An image loaded from the game's net resources by its address (URL); the stand-in shows the
/// address as its sprite name.
/// </summary>
public class ShowNetImage : UISprite
{
    /// <summary>
    /// Shown in grey (not available).
    /// </summary>
    public bool ToGrayBitmap;

    public string URL
    {
        get { return spriteName; }
        set { spriteName = value; }
    }

    /// <summary>
    /// The address by its other name, the shown size, and the image's own size.
    /// </summary>
    public string ImageURL
    {
        get { return URL; }
        set { URL = value; }
    }

    public int Width, Height, ItsSizeWidth, ItsSizeHeight;
}
