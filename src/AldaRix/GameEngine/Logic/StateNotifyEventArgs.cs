using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A state change of the scene (0 = running, 1 = stopped).
    /// </summary>
    public class StateNotifyEventArgs : EventArgs
    {
        public int state;
    }
}
