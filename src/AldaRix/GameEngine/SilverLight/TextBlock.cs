namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A label of the UI; Text and text are the same.
    /// </summary>
    public class TextBlock : UILabel
    {
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
