using System;

namespace AldaRix.GameFramework.Logic
{
    public delegate void DPSelectedItemEventHandler(object sender, DPSelectedItemEventArgs e);

    public delegate bool DPSelectedItemBoolEventHandler(object sender, DPSelectedItemEventArgs e);

    /// <summary>
    /// What a part reports to its opener: ID says what happened, Data carries the item.
    /// </summary>
    public class DPSelectedItemEventArgs : EventArgs
    {
        public int ID;
        public int Type;
        public object Data;
        public int IDType;
        public int Index;
        public int MagicType;
        public int GetThingOpt;
        public string CountdownInfo;
        public string Title;
        public object Tag;

        /// <summary>
        /// The flag-war rules are asked with the flag's update window to follow on the territory page.
        /// </summary>
        public bool ShowFlagUpdate;
    }
}
