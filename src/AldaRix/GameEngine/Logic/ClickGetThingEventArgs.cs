using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A pick while a cursor mode waits: the mode, what was clicked, whether it was cancelled, and
    /// whether the mode stays for a next click.
    /// </summary>
    public class ClickGetThingEventArgs : EventArgs
    {
        public int ClickGetThingType;
        public object sender;
        public bool Cancel;
        public bool NextClick;
    }
}
