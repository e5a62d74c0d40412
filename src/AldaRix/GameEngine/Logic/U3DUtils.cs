using System.Collections.Generic;
using AldaRix.GameEngine.Interface;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Making UI parts from their prefabs and loading models.
    /// </summary>
    public static partial class U3DUtils
    {
        private static readonly Dictionary<string, Object> skeletons = new Dictionary<string, Object>();

        /// <summary>
        /// A new part of type T from its prefab (UI/T), ready to use; the caller puts it in its place.
        /// </summary>
        public static T NEW<T>() where T : Component
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/" + typeof(T).Name));
            go.name = typeof(T).Name;
            return go.GetComponent<T>();
        }

        /// <summary>
        /// A new part of type T from the named prefab (UI/name).
        /// </summary>
        public static T NEW<T>(string prefabName) where T : Component
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/" + prefabName));
            go.name = prefabName;
            return go.GetComponent<T>();
        }

        /// <summary>
        /// Turns the object's colliders (its own and its children's) on or off, so it takes clicks or not.
        /// </summary>
        public static void EnableCollider(GameObject go, bool enable)
        {
            foreach (Collider collider in go.GetComponentsInChildren<Collider>(true))
            {
                collider.enabled = enable;
            }
        }

        /// <summary>
        /// Loads a skeleton model, kept for later when cache is set.
        /// </summary>
        public static Object LoadSkeletonByName(string name, bool cache)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Object skeleton;
            if (!skeletons.TryGetValue(name, out skeleton))
            {
                skeleton = Resources.Load("Skeleton/" + name);
                if (cache)
                {
                    skeletons[name] = skeleton;
                }
            }
            return skeleton;
        }
   
        /// <summary>
        /// Milliseconds since the program started.
        /// </summary>
        public static int GetTimer()
        {
            return (int)(Time.realtimeSinceStartup * 1000);
        }

        /// <summary>
        /// The size of the model: its collider's box, scaled.
        /// </summary>
        public static Vector3 GetMeshSize(Transform transform)
        {
            BoxCollider box = transform.GetComponent<BoxCollider>();
            Vector3 size = null == box ? Vector3.one : box.size;
            return Vector3.Scale(size, transform.lossyScale);
        }

        /// <summary>
        /// The nearest object of the layers in mask under the screen point, seen by the main camera.
        /// </summary>
        public static GameObject HitTest(Vector3 screenPosition, int mask)
        {
            RaycastHit hit;
            if (null != Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(screenPosition), out hit, Camera.main.farClipPlane, mask))
            {
                return hit.collider.gameObject;
            }
            return null;
        }

        /// <summary>
        /// The scene object whose model this is or holds.
        /// </summary>
        public static IObject GetGameObjectOwnerObject(GameObject go)
        {
            for (Transform t = go.transform; null != t; t = t.parent)
            {
                IObject obj = ObjectsManager.FindSprite(t.gameObject.name);
                if (null != obj && obj.The3DGameObject == t.gameObject)
                {
                    return obj;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectByName(GameObject parent, string name)
        {
            foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
