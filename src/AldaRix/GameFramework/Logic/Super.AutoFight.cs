using AldaRix.GameEngine.SilverLight;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    public static partial class Super
    {
        /// <summary>
        /// The message box, opening from the screen point, with its close handler when one is given.
        /// </summary>
        public static GChildWindow ShowMessageBox(Canvas root, int type, string title, string text, int x, int y, int width, int height, double alpha, Vector3 touchPos, ChildWindowCloseEventHandler close)
        {
            GChildWindow window = ShowMessageBox(root, type, title, text, x, y, width, height, alpha);
            window.WinTouchPos = touchPos;
            window.ChildWindowClose = close;
            return window;
        }
    }
}
