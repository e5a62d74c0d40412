namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A label of formatted text that wraps within TextWidth; made with new it comes on an object of
    /// its own. The colour and size arguments are not kept.
    /// </summary>
    public class GTextBlockEx : UILabel
    {
        public TextWrapping TextWrapping;
        public double TextWidth, TextHeight, BodyWidth;

        public GTextBlockEx(string text, int color, int fontSize, int textWidth, int textHeight, int outline)
        {
            AttachToNewObject("GTextBlockEx");
            this.text = text;
        }
    }

    /// <summary>
    /// Whether a text breaks into lines at its width.
    /// </summary>
    public enum TextWrapping
    {
        NoWrap,
        Wrap,
    }
}
