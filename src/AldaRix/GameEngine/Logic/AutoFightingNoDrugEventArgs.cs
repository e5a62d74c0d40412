using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Auto-drink found no potion: DrugType 0 life, 1 mana; whether auto fight runs and should go home.
    /// </summary>
    public class AutoFightingNoDrugEventArgs : EventArgs
    {
        public int DrugType;
        public bool isAutoFight;
        public bool autoGoBack;
    }
}
