using System;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// An event of a part that carries a text (the title of the picked tab).
    /// </summary>
    public class BaseEventArgs : EventArgs
    {
        public string Text;
    }
}
