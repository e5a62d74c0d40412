using System;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate void DPSelectedItemEventHandler(object sender, DPSelectedItemEventArgs e);

    /// <summary>
    /// What a part reports to its opener: ID says what happened, Data carries the item.
    /// </summary>
    public class DPSelectedItemEventArgs : EventArgs
    {
        public int ID;
        public object Data;
    }
}
