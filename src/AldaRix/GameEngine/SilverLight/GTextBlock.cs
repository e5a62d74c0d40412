namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A label whose text the code sets as EditText.
    /// </summary>
    public class GTextBlock : UILabel
    {
        public string EditText
        {
            get { return text; }
            set { text = value; }
        }
    }
}
