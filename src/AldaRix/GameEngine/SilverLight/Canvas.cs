using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A panel that holds other parts: adding a child puts it under this object.
    /// </summary>
    public class Canvas : UserControl
    {
        private UIElementCollection children;

        /// <summary>
        /// What is painted behind the children.
        /// </summary>
        public Brush Background;

        public UIElementCollection Children
        {
            get { return children ?? (children = new UIElementCollection(this)); }
        }

        /// <summary>
        /// The child of that name, anywhere under the canvas; null when there is none.
        /// </summary>
        public Component FindName(string name)
        {
            foreach (Transform t in GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name && t != transform)
                {
                    return t;
                }
            }
            // A canvas of the layout has its named buttons as children.
            return transform.Find(name);
        }

        public static double GetLeft(UserControl element) { return element.Left; }
        public static double GetTop(UserControl element) { return element.Top; }
        public static void SetLeft(UserControl element, double left) { element.Left = left; }
        public static void SetTop(UserControl element, double top) { element.Top = top; }
        public static void SetLeft(MonoBehaviour element, double left) { SetLeft((UserControl)element, left); }
        public static void SetTop(MonoBehaviour element, double top) { SetTop((UserControl)element, top); }
        public static double GetZIndex(UserControl element) { return element.ZIndex; }

        /// <summary>
        /// Puts the element over its siblings of lower Z index.
        /// </summary>
        public static void SetZIndex(UserControl element, double zIndex)
        {
            element.ZIndex = zIndex;
            Vector3 p = element.transform.localPosition;
            element.transform.localPosition = new Vector3(p.x, p.y, (float)-zIndex);
        }
    }

    public class UIElementCollection
    {
        private readonly Canvas owner;

        public UIElementCollection(Canvas owner)
        {
            this.owner = owner;
        }

        public void Add(Component child)
        {
            child.transform.parent = owner.transform;
            child.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Takes the child out of the canvas; with destroy, it is destroyed too.
        /// </summary>
        public void Remove(Component child, bool destroy)
        {
            child.transform.parent = null;
            if (destroy)
            {
                Object.Destroy(child.gameObject);
            }
        }
    }
}
