/*
 * Event arguments carrying a text string, plus the static LINK constant "link".
 */
using System;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// 事件RichTextBox事件类，主要用来实现链接的点击事件的
    /// </summary>
    public class TextEvent:EventArgs
    {
        public  static readonly string LINK = "link";
        public string text;
    }
}
