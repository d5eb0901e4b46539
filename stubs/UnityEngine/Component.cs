// Stand-in for UnityEngine.Component: the link to its GameObject and the GameObject shortcuts.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject building;
        [NonSerialized] internal GameObject gameObject_;
        // lifecycle state kept by Engine: Awake sent, Start sent, OnEnable sent (not yet balanced by OnDisable)
        [NonSerialized] internal bool awoken, started, enabledSent;

        protected Component() { gameObject_ = building; }

        public GameObject gameObject { get { return gameObject_; } }
        public Transform transform { get { return gameObject_ != null ? gameObject_.transform : null; } }
        public override string name
        {
            get { return gameObject_ != null ? gameObject_.name : base.name; }
            set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; }
        }
        public bool CompareTag(string t) { return gameObject_.tag == t; }

        public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject_.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>(bool includeInactive = false) { return gameObject_.GetComponentInParent<T>(includeInactive); }

        // true when lifecycle messages (Update...) go to this component
        internal virtual bool Enabled { get { return true; } }
    }
}
