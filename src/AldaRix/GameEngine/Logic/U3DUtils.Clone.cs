using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Copying a template object and finding the part on an object.
    /// </summary>
    public static partial class U3DUtils
    {
        /// <summary>
        /// A copy of the template put under parent, at the parent's origin.
        /// </summary>
        public static GameObject Clone(GameObject parent, GameObject template)
        {
            return NGUITools.AddChild(parent, template);
        }

        /// <summary>
        /// The part T on the object; null when there is no object or no such part.
        /// </summary>
        public static T AS<T>(GameObject go) where T : Component
        {
            return null == go ? null : go.GetComponent<T>();
        }

        /// <summary>
        /// Puts child under parent; with reset, at the parent's origin in its own size.
        /// </summary>
        public static void AddChild(GameObject parent, GameObject child, bool reset)
        {
            child.transform.parent = parent.transform;
            if (reset)
            {
                child.transform.localPosition = Vector3.zero;
                child.transform.localScale = Vector3.one;
            }
        }
    }
}
