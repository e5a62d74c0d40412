using AldaRix.Tools.AssetLoader;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Loading of dramas, effects and decorations into the scene.
    /// </summary>
    public static partial class U3DUtils
    {
        /// <summary>
        /// Puts a copy of the drama prefab (Resources path) in the scene under the name; its
        /// TriggerCellEx starts playing at once.
        /// </summary>
        public static GameObject LoadDrama(string name, string path, Transform parent, AssetbundleLoaderComplete complete)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load<GameObject>(path));
            go.name = name;
            go.transform.parent = parent;
            if (null != complete)
            {
                complete(null, go);
            }
            return go;
        }

        /// <summary>
        /// An empty object on the layer that loads the web bundle url into itself and then calls
        /// complete.
        /// </summary>
        public static GameObject GetEmptyLoader(string name, string url, bool cache, Transform parent, object param, int id, AssetbundleLoaderComplete complete, int layer, float scale, bool autoPlay, bool sync)
        {
            GameObject go = new GameObject(name);
            go.layer = layer;
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one * scale;
            AssetbundleLoader loader = go.AddComponent<AssetbundleLoader>();
            loader.Url = url;
            loader.Layer = layer;
            loader.Complete = complete;
            return go;
        }

        /// <summary>
        /// A decoration bundle (Decoration/{res}.unity3d) loaded at the point.
        /// </summary>
        public static GameObject LoadDecoration(string name, string res, float x, float y, float z, string parentName, int id, AssetbundleLoaderComplete complete, int layer, bool cache, bool sync)
        {
            GameObject go = GetEmptyLoader(name, Global.WebPath("Decoration/" + res + ".unity3d"), cache, null, null, id, complete, layer, 1, true, sync);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }
    }
}
