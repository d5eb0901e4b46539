// Stand-in for UnityEngine's Physics: ray and overlap queries against the axis-aligned world bounds of live colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;

        // Enabled colliders on active objects whose layer is in the mask (triggers included, as by default).
        static List<Collider> Live(int mask)
        {
            var list = new List<Collider>();
            foreach (var c in Geo.Live(Collider.all))
                if (c.enabled && c.gameObject.activeInHierarchy && (mask & (1 << c.gameObject.layer)) != 0)
                    list.Add(c);
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // Nearest box hit along the ray; a ray that starts inside a box does not hit that box.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float len = (float)Math.Sqrt(Geo.Dot(direction, direction));
            if (len == 0)
                return false;
            Vector3 d = direction / len;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Live(layerMask))
            {
                // These bounds are axis-aligned, and Geo.Box shows how a rotated box widens to
                // enclose its corners. So, unlike Unity's exact shape test, a ray can hit here in
                // empty space beside a rotated collider, and the reported point and distance lie
                // on the bounding box rather than on the collider's surface.
                Bounds b = c.WorldBounds();
                float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Geo.Get(origin, i), di = Geo.Get(d, i), lo = Geo.Get(b.min, i), hi = Geo.Get(b.max, i);
                    if (Math.Abs(di) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float ta = (lo - o) / di, tb = (hi - o) / di;
                    if (ta > tb) { float s = ta; ta = tb; tb = s; }
                    if (ta > t0) t0 = ta;
                    if (tb < t1) t1 = tb;
                    miss = t0 > t1;
                }
                if (miss || t0 < 0 || t0 > best)
                    continue;
                best = t0;
                found = true;
                hitInfo = new RaycastHit { point = origin + d * t0, distance = t0, collider = c };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (var c in Live(layerMask))
            {
                // The sphere is measured against the collider's axis-aligned bounding box, not its
                // real shape as in Unity. So a collider counts as soon as the sphere reaches any
                // part of that box, even where its actual shape is farther away.
                Bounds b = c.WorldBounds();
                float sq = 0;
                for (int i = 0; i < 3; i++)
                {
                    float p = Geo.Get(position, i), q = Math.Max(Geo.Get(b.min, i), Math.Min(p, Geo.Get(b.max, i)));
                    sq += (p - q) * (p - q);
                }
                if (sq <= radius * radius)
                    list.Add(c);
            }
            return list.ToArray();
        }

        // The orientation is ignored: the box is axis-aligned.
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layermask = DefaultRaycastLayers)
        {
            foreach (var c in Live(layermask))
            {
                Bounds b = c.WorldBounds();
                bool overlap = true;
                for (int i = 0; i < 3; i++)
                {
                    float lo = Geo.Get(center, i) - Math.Abs(Geo.Get(halfExtents, i)), hi = Geo.Get(center, i) + Math.Abs(Geo.Get(halfExtents, i));
                    overlap &= lo < Geo.Get(b.max, i) && Geo.Get(b.min, i) < hi;
                }
                if (overlap)
                    return true;
            }
            return false;
        }
    }

    // Small vector helpers shared by the world stand-ins.
    internal static class Geo
    {
        internal static void Track<T>(List<T> list, T c) where T : Component
        {
            if (c.gameObject != null && !c.gameObject.isAsset)
                list.Add(c);
        }

        // The tracked components not destroyed yet.
        internal static List<T> Live<T>(List<T> list) where T : Component
        {
            list.RemoveAll(c => c.destroyed);
            return list;
        }

        internal static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        internal static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }
        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        // World axis-aligned bounds of a box (local centre and size) under the transform.
        internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
        {
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale, e = Vector3.Scale(size, s) * 0.5f;
            Vector3 ax = q * new Vector3(1, 0, 0), ay = q * new Vector3(0, 1, 0), az = q * new Vector3(0, 0, 1);
            Vector3 ext = Vector3.zero;
            for (int i = 0; i < 3; i++)
                Set(ref ext, i, Math.Abs(Get(ax, i) * e.x) + Math.Abs(Get(ay, i) * e.y) + Math.Abs(Get(az, i) * e.z));
            return new Bounds(t.position + q * Vector3.Scale(center, s), ext * 2f);
        }
    }
}
