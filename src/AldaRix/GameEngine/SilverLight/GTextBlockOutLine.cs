using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A text with an outline: its words (a label "Label" under it), width and colour. Made with new
    /// it comes on an object of its own; the look arguments (colours, size, -1 default) are not kept.
    /// </summary>
    public class GTextBlockOutLine : UserControl
    {
        public int width;
        public SolidColorBrush TextColor;
        public bool IsHitTestVisible = true;

        public GTextBlockOutLine()
        {
        }

        public GTextBlockOutLine(string text, int color, int outlineColor, int fontSize, int textWidth, int textHeight)
        {
            AttachToNewObject("GTextBlockOutLine");
            this.text = text;
        }

        private UILabel Label
        {
            get
            {
                Transform t = transform.Find("Label");
                return null == t ? AddChild<UILabel>("Label") : t.GetComponent<UILabel>();
            }
        }

        public string text
        {
            get { return Label.text; }
            set { Label.text = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
