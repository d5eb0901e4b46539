// Stand-in for UnityEngine's Collider and BoxCollider: boxes whose world bounds follow the transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        // Every collider of a live (non-asset) object, for the physics queries.
        internal static readonly List<Collider> all = new List<Collider>();

        public Collider() { Geo.Track(all, this); }

        // Axis-aligned world bounds; empty when the collider is disabled or its object inactive.
        public Bounds bounds
        {
            get { return enabled && gameObject.activeInHierarchy ? WorldBounds() : new Bounds(transform.position, Vector3.zero); }
        }

        internal virtual Bounds WorldBounds() { return Geo.Box(transform, Vector3.zero, Vector3.one); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds() { return Geo.Box(transform, center, size); }
    }
}
