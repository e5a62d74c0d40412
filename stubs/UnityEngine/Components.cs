// Stand-in for the Unity engine's built-in components and assets: state only, nothing is drawn,
// heard or simulated; cameras compute their projection from their pose.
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
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>Half the view's width and height at distance 1 (perspective) or in world units (orthographic).</summary>
        Vector2 HalfView
        {
            get
            {
                float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                return new Vector2(h * aspect, h);
            }
        }
        /// <summary>z is the distance from the camera along its forward; the screen's origin is its bottom left.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var v = HalfView * (orthographic ? 1f : p.z);
            var local = new Vector3((2 * p.x / pixelWidth - 1) * v.x, (2 * p.y / pixelHeight - 1) * v.y, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            var v = HalfView * (orthographic ? 1f : local.z);
            return new Vector3((local.x / v.x + 1) / 2 * pixelWidth, (local.y / v.y + 1) / 2 * pixelHeight, local.z);
        }
        /// <summary>From the near plane, through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            var origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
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
        public float volume = 1f, minDistance = 1f, maxDistance = 500f, spread;
        public AudioRolloffMode rolloffMode;
        float startedAt = -1f;
        public bool isPlaying
        {
            get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); }
        }
        public void Play() { startedAt = Time.time; }
        /// <summary>Starts after delay samples (44.1 kHz).</summary>
        public void Play(ulong delay) { startedAt = Time.time + delay / 44100f; }
        public void Stop() { startedAt = -1f; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioListener : Behaviour
    {
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
        public static bool fog;
    }
}
