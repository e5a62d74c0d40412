using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate void MouseLeftButtonUpEventHandler(object sender, MouseEvent e);

    /// <summary>
    /// The mouse event of a click.
    /// </summary>
    /// <summary>
    /// A press or release of the mouse or a finger, at a screen point; a handler may stop it from
    /// going on to what lies under the pressed part.
    /// </summary>
    public class MouseEvent
    {
        public Vector3 Position = Input.mousePosition;
        public bool Stopped;

        public void stopPropagation()
        {
            Stopped = true;
        }
    }

    /// <summary>
    /// Where a mouse event happened, seen from a part.
    /// </summary>
    public class MousePosition
    {
        private readonly MouseEvent mouseEvent;

        public MousePosition(MouseEvent e)
        {
            mouseEvent = e;
        }

        /// <summary>
        /// The point from the part's left and top, in pixels down from the top of the screen.
        /// </summary>
        public AldaRix.Drawing.Point GetPosition(UserControl element)
        {
            return new AldaRix.Drawing.Point((int)(mouseEvent.Position.x - element.Left), (int)(Screen.height - mouseEvent.Position.y - element.Top));
        }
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
