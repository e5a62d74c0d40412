using UnityEngine;

namespace AldaRix.GameEngine.Interface
{
    /// <summary>
    /// An object of the scene: a sprite, a decoration or a goods pack, at a map point in pixels.
    /// </summary>
    public interface IObject
    {
        string Name { get; set; }

        int cx { get; set; }

        int cy { get; set; }

        GameObject The3DGameObject { get; }

        /// <summary>
        /// Makes the object's model, placed at (cx, cy); does nothing when it is there already.
        /// </summary>
        void Start();

        void ShowObject();

        void HideObject();
    }
}
