using AldaRix.GameFramework.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A part of the UI: it builds itself (InitializeComponent) once when it is made. It stands at
    /// Left, Top (pixels in its parent) over the parts of lower ZIndex, and shows while Visibility.
    /// </summary>
    public class UserControl : MonoBehaviour
    {
        private bool initialized;
        private double left, top;

        public double ZIndex;
        public double Width, Height;

        /// <summary>
        /// The cursor over the part, and how much its background shows.
        /// </summary>
        public Cursors Cursor;
        public float BackgroundAlpha = 1f;

        private Canvas container;

        /// <summary>
        /// The canvas that holds the part's content.
        /// </summary>
        public Canvas Container
        {
            get
            {
                if (null == container)
                {
                    container = AddChild<Canvas>("Container");
                }
                return container;
            }
        }

        /// <summary>
        /// Raised with what the player picked or pressed in the part (the caller's IDs).
        /// </summary>
        public DPSelectedItemEventHandler DPSelectedItem;

        /// <summary>
        /// The art behind the part.
        /// </summary>
        public ImageURL BodyBackgroundURL;

        /// <summary>
        /// Shows BodyBackgroundURL behind the part, at the part's size.
        /// </summary>
        protected void ShowBodyBackground()
        {
            UISprite background = AddChild<UISprite>("Background");
            background.spriteName = BodyBackgroundURL.URL;
            background.width = (int)Width;
            background.height = (int)Height;
        }

        protected virtual void Awake()
        {
            if (!initialized)
            {
                initialized = true;
                InitializeComponent();
            }
        }

        protected virtual void InitializeComponent()
        {
        }

        /// <summary>
        /// Each frame while the part is active.
        /// </summary>
        public virtual void Update()
        {
        }

        public virtual void Destroy()
        {
            Object.Destroy(gameObject);
        }

        public bool Visibility
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public double Left
        {
            get { return left; }
            set { left = value; Place(); }
        }

        public double Top
        {
            get { return top; }
            set { top = value; Place(); }
        }

        private void Place()
        {
            transform.localPosition = new Vector3((float)left, (float)-top, transform.localPosition.z);
        }

        /// <summary>
        /// Sizes the part; without a size it keeps its own.
        /// </summary>
        public void InitPartSize(double width = -1, double height = -1)
        {
            if (width >= 0)
            {
                Width = width;
                Height = height;
            }
        }

        /// <summary>
        /// Where the part stands and how big it is, in its parent's pixels.
        /// </summary>
        public GRect GetBoundsRect()
        {
            return new GRect(left, top, Width, Height);
        }

        /// <summary>
        /// The guide points into the part: its animation for the step shows (param is how many
        /// times); a negative step hides it.
        /// </summary>
        public void ShowHelpAnim(int step, int param)
        {
            Transform anim = transform.Find("HelpAnim");
            UISprite sprite = null == anim ? AddChild<UISprite>("HelpAnim") : anim.GetComponent<UISprite>();
            sprite.spriteName = "HelpAnim" + step;
            sprite.gameObject.SetActive(step >= 0);
        }

        /// <summary>
        /// A new child object of the part, named, with the component on it.
        /// </summary>
        protected T AddChild<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = transform;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// A button of the part that raises DPSelectedItem with the ID when it is clicked.
        /// </summary>
        protected GButton AddButton(string name, int id, int idType = 0)
        {
            GButton button = AddChild<GButton>(name);
            button.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
            {
                Notify(id, idType);
            };
            return button;
        }

        /// <summary>
        /// Raises DPSelectedItem with the ID.
        /// </summary>
        protected void Notify(int id, int idType = 0)
        {
            if (null != DPSelectedItem)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = id, IDType = idType });
            }
        }

        /// <summary>
        /// Closes the child windows that the part has opened over itself.
        /// </summary>
        public void CleanUpChildWindows()
        {
            foreach (GChildWindow window in GetComponentsInChildren<GChildWindow>(true))
            {
                if (window.gameObject != gameObject)
                {
                    window.NotifyClose(-1);
                }
            }
        }
    }

    /// <summary>
    /// The mouse cursor's look.
    /// </summary>
    public enum Cursors
    {
        Auto,
        Hand,
    }

    /// <summary>
    /// A rectangle in pixels: left, top, width and height.
    /// </summary>
    public struct GRect
    {
        public double X, Y, Width, Height;

        public GRect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public bool Contains(AldaRix.Drawing.Point p)
        {
            return p.X >= X && p.Y >= Y && p.X < X + Width && p.Y < Y + Height;
        }

        public bool Contains(Vector3 p)
        {
            return p.x >= X && p.y >= Y && p.x < X + Width && p.y < Y + Height;
        }
    }

    /// <summary>
    /// The address of an image.
    /// </summary>
    public class ImageURL
    {
        public string URL;

        public ImageURL(string url)
        {
            URL = url;
        }

        /// <summary>
        /// The image, kept in the cache or not, of the given version.
        /// </summary>
        public ImageURL(string url, bool cache, int version = 0)
        {
            URL = url;
        }
    }
}
