using System.Collections;
using UnityEngine;

namespace AldaRix.Tools.AssetLoader
{
    public delegate void AssetbundleLoaderComplete(AssetbundleLoader loader, GameObject go);

    /// <summary>
    /// Loads a web bundle into its object: the bundle's main asset becomes a child on the loader's
    /// layer, then Complete is called (with null when the download failed).
    /// </summary>
    public class AssetbundleLoader : MonoBehaviour
    {
        public string Url;
        public int Layer;
        public AssetbundleLoaderComplete Complete;
        /// <summary>The loader removes itself once the bundle is in.</summary>
        public bool AutoDestroySelf;

        IEnumerator Start()
        {
            WWW www = new WWW(Url);
            yield return www;
            GameObject go = null;
            if (www.error == null)
            {
                go = (GameObject)Instantiate(www.assetBundle.mainAsset);
                go.transform.parent = transform;
                go.layer = Layer;
            }
            else
            {
                Debug.Log("AssetbundleLoader: " + Url + " " + www.error);
            }
            www.Dispose();
            if (Complete != null)
            {
                Complete(this, go);
            }
            if (AutoDestroySelf)
            {
                Destroy(this);
            }
        }
    }
}
