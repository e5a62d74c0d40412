using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    public delegate void MouseLeftButtonUpEventHandler(object sender, MouseEvent e);

    /// <summary>
    /// A press or release of the mouse or a finger, at a screen point; a handler may stop it from
    /// going on to what lies under the pressed part.
    /// </summary>
    public class MouseEvent : System.EventArgs
    {
        public Vector3 Position = Input.mousePosition;
        public bool Stopped;
        public string Type;
        public object Data;
        public GameObject target;

        public MouseEvent()
        {
        }

        public MouseEvent(string type, object data)
        {
            Type = type;
            Data = data;
        }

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
    /// <summary>
    /// A button: a click raises MouseLeftButtonUp with the button's object as sender. TagIndex is
    /// what the button stands for; its Label shows its words and normalSprite its picture.
    /// </summary>
    public class GButton : MonoBehaviour
    {
        public MouseLeftButtonUpEventHandler MouseLeftButtonUp;
        public int TagIndex;

        /// <summary>
        /// A disabled button takes no clicks.
        /// </summary>
        public bool isEnabled = true;

        public UILabel Label
        {
            get
            {
                Transform t = transform.Find("Label");
                return null == t ? NewChild<UILabel>("Label") : t.GetComponent<UILabel>();
            }
        }

        public string Text
        {
            get { return Label.text; }
            set { Label.text = value; }
        }

        public string normalSprite
        {
            get { return Sprite.spriteName; }
            set { Sprite.spriteName = value; }
        }

        /// <summary>
        /// The pictures when pressed and hovered; RefreshState shows the normal one.
        /// </summary>
        public string pressSprite, hoverSprite;

        public void RefreshState()
        {
            Sprite.MakePixelPerfect();
        }

        private UISprite Sprite
        {
            get
            {
                Transform t = transform.Find("Background");
                return null == t ? NewChild<UISprite>("Background") : t.GetComponent<UISprite>();
            }
        }

        private T NewChild<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = transform;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// The sprite that shows normalSprite; Refresh shows it again.
        /// </summary>
        public UISprite target
        {
            get { return Sprite; }
        }

        public void Refresh()
        {
            target.spriteName = normalSprite;
        }

        private void OnClick()
        {
            if (MouseLeftButtonUp != null && isEnabled)
            {
                MouseLeftButtonUp(gameObject, new MouseEvent());
            }
        }
    }
}
