using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The sprite a scene event is about; ShowDlg asks for its dialog (an NPC in reach).
    /// </summary>
    public class SpriteNotifyEventArgs : EventArgs
    {
        public int RoleID;
        public GSpriteTypes SpriteType;
        public bool ShowDlg;
        public int ExtensionID;
    }
}
