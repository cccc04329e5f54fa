// Stand-in for UnityEngine physics queries (Unity engine): no simulation; Physics.Raycast tests the world-space boxes
// of the active BoxColliders (centre and size scaled and moved by the transform; rotation ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 rayOrigin, rayDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            rayOrigin = origin;
            rayDirection = direction.normalized;
        }

        public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }

        public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }

        public Vector3 GetPoint(float distance) { return rayOrigin + rayDirection * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        public Collider() { all.Add(this); }

        internal override void OnCloned() { all.Add(this); }

        public bool enabled { get; set; } = true;

        /// <summary>
        /// A collider type that does not override this is never hit by Physics.Raycast, whereas in
        /// Unity sphere, capsule and mesh colliders are hit as well.
        /// </summary>
        internal virtual bool Hit(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        // slab test against the axis-aligned box
        internal override bool Hit(Ray ray, out float distance)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(scale, center);
            Vector3 half = Vector3.Scale(scale, size) / 2f;
            // tMin starts at 0, so a ray whose origin lies inside the box hits it at distance 0,
            // whereas Unity's Physics.Raycast does not detect a collider that contains the ray
            // origin.
            float tMin = 0f, tMax = float.MaxValue;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = c[i] - Math.Abs(half[i]), hi = c[i] + Math.Abs(half[i]);
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            distance = tMin;
            return true;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider.all.RemoveAll(c => c.destroyed);
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Collider.all)
            {
                GameObject go = c.gameObject;
                float d;
                if (!c.enabled || go == null || !go.activeInHierarchy || (layerMask & (1 << (go.layer & 31))) == 0) continue;
                if (!c.Hit(ray, out d) || d > best) continue;
                best = d;
                found = true;
                hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
            }
            return found;
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        // built-in layers by name; the project's own layer names get the user layers 8..31 in order of first use
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.FindIndex(n => string.Equals(n, layerName, StringComparison.OrdinalIgnoreCase));
            if (i >= 0) return i;
            if (names.Count >= 32) return -1;
            // Unity returns -1 for any name not set up in the project's layer settings; here an
            // unknown name takes the next free slot until all 32 are used.
            names.Add(layerName);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }
}
