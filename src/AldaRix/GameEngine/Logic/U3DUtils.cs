using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Making UI parts from their prefabs and loading models.
    /// </summary>
    public static class U3DUtils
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
    }
}
