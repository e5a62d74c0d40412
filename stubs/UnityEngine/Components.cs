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

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays nothing: a played clip is isPlaying until it is stopped or its length is over.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        float startedAt = -1f;
        public bool isPlaying
        {
            get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); }
        }
        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = -1f; }
    }

    public class AudioListener : Behaviour
    {
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
        public static bool fog;
    }
}
