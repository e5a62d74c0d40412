using System;
using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate bool ChildWindowCloseEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A window over the others, such as a message box. MessageBoxReturn is the button that closed it.
    /// </summary>
    public class GChildWindow : MonoBehaviour
    {
        public ChildWindowCloseEventHandler ChildWindowClose;

        public int MessageBoxReturn;
    }
}
