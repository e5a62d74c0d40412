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
}
