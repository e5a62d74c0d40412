using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A panel that holds other parts: adding a child puts it under this object.
    /// </summary>
    public class Canvas : MonoBehaviour
    {
        private UIElementCollection children;

        public UIElementCollection Children
        {
            get { return children ?? (children = new UIElementCollection(this)); }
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
    }
}
