using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.Decoration
{
    /// <summary>
    /// Moves a scene object's model to a point (or a moving model) each frame; there the object leaves the scene.
    /// </summary>
    public class ObjectFly : MonoBehaviour
    {
        internal IObject Owner;
        internal Vector3 Target;
        internal Transform Follow;
        internal float Speed;

        private void Update()
        {
            if (Follow != null)
            {
                Target = Follow.position;
            }
            transform.position = Vector3.MoveTowards(transform.position, Target, Speed * Time.deltaTime);
            if (transform.position == Target)
            {
                ObjectsManager.Remove(Owner);
                Destroy(gameObject);
            }
        }
    }
}
