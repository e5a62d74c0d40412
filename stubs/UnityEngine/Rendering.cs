// Stands in for Unity's renderers, materials, meshes and legacy Animation, and for the
// AssetBundle.LoadAsync request (Unity 4), and skeleton placeholders with a root bone: the loaders
// read and set them; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = 2000;
    }

    public class Mesh : Object { }

    public class Renderer : Component
    {
        Material mat;
        /// <summary>The renderer's own material, made on first use as in Unity.</summary>
        public Material material { get { return mat ??= new Material { name = gameObject.name }; } set { mat = value; } }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    /// <summary>Legacy animation: remembers the clip playing.</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public string playing;
        public void CrossFade(string clip) { playing = clip; }
    }

    public class AssetBundleRequest : AsyncOperation { public Object asset; }

    public static class AssetBundleLoadAsync
    {
        /// <summary>Loads the named asset of the bundle; done at once.</summary>
        public static AssetBundleRequest LoadAsync(this AssetBundle bundle, string name, Type type)
        {
            return new AssetBundleRequest { asset = bundle.Load(name, type) };
        }
    }

    /// <summary>A skeleton placeholder carries its root bone, as a skeleton prefab does.</summary>
    static class Skeletons
    {
        internal static GameObject WithRootBone(GameObject skeleton)
        {
            var bone = new GameObject("Bip01", false) { placeholder = true, isAsset = true };
            bone.transform.parentRaw = skeleton.transform;
            skeleton.transform.children.Add(bone.transform);
            return skeleton;
        }
    }
}
