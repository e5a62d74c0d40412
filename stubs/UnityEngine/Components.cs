// Stand-in for the Unity engine's built-in components and assets: state only, nothing is drawn,
// heard or simulated.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A texture asset: the art itself is not drawn here.</summary>
    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public float depth;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;
        public float[] layerCullDistances = new float[32];
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
}
