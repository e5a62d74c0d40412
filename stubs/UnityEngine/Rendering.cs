// Stands in for Unity's renderers, materials and meshes, and for the
// AssetBundle.LoadAsync request (Unity 4), and skeleton placeholders with a root bone: the loaders
// read and set them; nothing is drawn.
using System;

namespace UnityEngine
{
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
