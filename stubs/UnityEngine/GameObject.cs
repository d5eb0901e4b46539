// Stand-in for UnityEngine.GameObject: components, activation, tag/layer, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's GameObject, this stub has no CompareTag, FindWithTag, BroadcastMessage or
    /// SendMessageUpwards.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelf_ = true, isAsset, dontDestroy;
        [NonSerialized] Transform _transform;
        /// <summary>
        /// Any string is accepted as a tag here; Unity reports an error for a tag not defined in
        /// its tag manager.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.MakingAssets;
            if (!isAsset) Engine.objects.Add(this);
            _transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get { return activeSelf_ && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (was != activeInHierarchy) Engine.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (_transform != null && (type != typeof(RectTransform) || _transform is RectTransform)) return _transform;
                if (_transform != null) return _transform.ReplaceWithRect();
            }
            else if (Engine.cloning == 0)
                foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                    foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                        if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            Component c;
            Component.building = this;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            finally { Component.building = null; }
            c.gameObject_ = this;
            components.Add(c);
            if (type == typeof(Transform) || type == typeof(RectTransform)) _transform = (Transform)c;
            Object.FillNulls(c);
            Engine.Added(c);
            return c;
        }

        internal void SwapTransform(Transform t) { components[components.IndexOf(_transform)] = t; _transform = t; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { var l = new List<T>(); Collect(l, true, true); return l.ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>(); Collect(l, includeInactive, false, true);
            return l.Count > 0 ? l[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive, false); return l.ToArray(); }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = _transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    var c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return default(T);
        }

        // Components of type T on this object (and, unless selfOnly, its children depth-first).
        internal bool Collect<T>(List<T> list, bool includeInactive, bool selfOnly, bool firstOnly = false)
        {
            if (!includeInactive && !activeInHierarchy) return false;
            foreach (var c in components)
                if (!c.destroyed && c is T t) { list.Add(t); if (firstOnly) return true; }
            if (!selfOnly)
                foreach (var child in _transform.children)
                    if (child.gameObject.Collect(list, includeInactive, false, firstOnly) && firstOnly) return true;
            return false;
        }

        public static GameObject Find(string name)
        {
            // A leading slash is trimmed here, so "/Name" matches any active object of that name,
            // while Unity limits it to root objects.
            string[] parts = name.Trim('/').Split('/');
            foreach (var go in Engine.objects)
                if (go.name == parts[0] && go.activeInHierarchy && (parts.Length == 1 || go.transform.parent == null))
                {
                    Transform t = parts.Length == 1 ? go.transform : go.transform.Find(name.Trim('/').Substring(parts[0].Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }

        // Calls the named method (private too, with no or one argument) on every component of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // No error is logged when no component has the method, and there is no
            // SendMessageOptions parameter, unlike Unity's default RequireReceiver.
            foreach (var c in components.ToArray())
                if (!c.destroyed) Engine.Call(c, methodName, value);
        }
    }
}
