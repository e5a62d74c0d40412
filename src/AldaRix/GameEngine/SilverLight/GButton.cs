using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate void MouseLeftButtonUpEventHandler(object sender, MouseEvent e);

    /// <summary>
    /// The mouse event of a click.
    /// </summary>
    public class MouseEvent
    {
    }

    /// <summary>
    /// A button: a click raises MouseLeftButtonUp.
    /// </summary>
    public class GButton : MonoBehaviour
    {
        public MouseLeftButtonUpEventHandler MouseLeftButtonUp;

        private void OnClick()
        {
            if (MouseLeftButtonUp != null)
            {
                MouseLeftButtonUp(this, new MouseEvent());
            }
        }
    }
}
