namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A text input of the UI; Text and text are the same.
    /// </summary>
    public class TextBox : UIInput
    {
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
