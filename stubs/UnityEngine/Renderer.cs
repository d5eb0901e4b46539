// Stand-in for UnityEngine's Renderer, MeshRenderer and SpriteRenderer: materials, sorting, unit-box bounds, and
// visibility in the main camera (checked each frame end; OnBecameVisible/OnBecameInvisible sent on a change).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder, sortingLayerID;
        [SerializeField] Material[] materials_;

        [field: System.NonSerialized] public bool isVisible { get; private set; }

        // A renderer without a material gets a default one, as the editor gives it.
        public Material[] sharedMaterials
        {
            get
            {
                if (materials_ == null || materials_.Length == 0)
                    materials_ = new[] { new Material((Shader)null) { name = "Default-Material" } };
                return materials_;
            }
            set { materials_ = value; }
        }

        public Material sharedMaterial
        {
            get { return sharedMaterials[0]; }
            set
            {
                var list = (Material[])sharedMaterials.Clone();
                list[0] = value;
                materials_ = list;
            }
        }

        // A unit box scaled, rotated and placed by the transform.
        public Bounds bounds { get { return Geo.Box(transform, Vector3.zero, Vector3.one); } }

        static HashSet<Renderer> seen = new HashSet<Renderer>();
        static readonly List<Renderer> all = new List<Renderer>();

        static Renderer() { Engine.OnFrameEnd += UpdateVisibility; }

        public Renderer() { Geo.Track(all, this); }

        // A renderer is visible when it is enabled, on an active object, and its bounds centre is in Camera.main's view.
        static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            var now = new HashSet<Renderer>();
            if (cam != null)
                foreach (var r in Geo.Live(all))
                    if (r.enabled && r.gameObject.activeInHierarchy && cam.Sees(r.bounds.center))
                        now.Add(r);
            var before = seen;
            seen = now;
            foreach (var r in now)
                if (!before.Contains(r))
                {
                    r.isVisible = true;
                    r.gameObject.SendMessage("OnBecameVisible");
                }
            foreach (var r in before)
                if (!now.Contains(r) && r != null)
                {
                    r.isVisible = false;
                    r.gameObject.SendMessage("OnBecameInvisible");
                }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
