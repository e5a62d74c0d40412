// Stand-in for the Unity engine's physics queries: rays against the box colliders of the scene,
// and the layers the code names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 _direction;
        public Vector3 origin;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>Rays are tested against every enabled BoxCollider on an active object, as an oriented
    /// box from its transform; a collider that the ray starts inside is not hit, as in Unity.</summary>
    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            foreach (var h in Hits(ray, maxDistance, layerMask))
                if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
            return hitInfo.collider != null;
        }
        public static RaycastHit[] RaycastAll(Ray ray) { return Hits(ray, Mathf.Infinity, DefaultRaycastLayers).ToArray(); }

        static IEnumerable<RaycastHit> Hits(Ray ray, float maxDistance, int layerMask)
        {
            foreach (var g in EngineLoop.AllObjects())
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (var c in g.components.OfType<BoxCollider>().ToArray())
                {
                    if (c.enabled && !c.destroyed && Enter(c, ray, out float d) && d <= maxDistance)
                        yield return new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
                }
            }
        }

        /// <summary>The distance along the ray where it enters the box (slab test in the box's own space,
        /// where the ray keeps its world distance as parameter).</summary>
        static bool Enter(BoxCollider box, Ray ray, out float enter)
        {
            var t = box.transform;
            var s = t.lossyScale;
            var o = t.InverseTransformPoint(ray.origin);
            var r = t.InverseTransformDirection(ray.direction);
            var d = new Vector3(r.x / s.x, r.y / s.y, r.z / s.z);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            enter = 0;
            for (int i = 0; i < 3; i++)
            {
                float min = box.center[i] - Math.Abs(box.size[i]) / 2, max = box.center[i] + Math.Abs(box.size[i]) / 2;
                if (float.IsNaN(d[i]) || float.IsInfinity(d[i])) return false;
                if (d[i] == 0)
                {
                    if (o[i] < min || o[i] > max) return false;
                    continue;
                }
                float a = (min - o[i]) / d[i], b = (max - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            enter = near;
            return near <= far && near >= 0;
        }
    }

    /// <summary>The project's layers: Unity's built-in ones, then the game's from 8 on.</summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "MUUI", "Sprites", "Non-Barrier", "Drama" };
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
    }
}
