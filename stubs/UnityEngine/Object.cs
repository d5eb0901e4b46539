// Stand-in for UnityEngine.Object: fake null, Destroy, Instantiate (serialized copy), Find*, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string _name;

        public virtual string name { get { return _name ?? ""; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || b.destroyed;
            if (b is null) return a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        /// <summary>
        /// Unity returns the object's instance ID here. This stub uses the runtime identity hash
        /// instead, so the numbers differ, though each object still hashes the same every time.
        /// </summary>
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Given a child object, this marks its whole root hierarchy to survive, whereas Unity
            // warns that DontDestroyOnLoad only works for root GameObjects or components on them.
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (var go in Engine.objects) if (go && go.activeInHierarchy) list.Add(go);
            }
            else foreach (var c in Engine.comps)
                if (c && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) list.Add(c);
            return list.ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, false, null, null); }

        static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {   // a ScriptableObject or other plain asset
                var copy = (Object)New(original.GetType());
                CopyInto(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<object, object>();
            int start = Engine.pending.Count;
            Engine.cloning++;
            GameObject root;
            try
            {
                root = CloneTree(src, map);
                foreach (var kv in map)
                    if (kv.Key is Component sc) CopyInto(sc, kv.Value, map);
                root.name = src.name + "(Clone)";
                Transform t = root.transform;
                if (parent != null) t.SetParent(parent, false);
                if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
                else if (parent == null || worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            }
            finally { Engine.cloning--; }
            Engine.WakeFrom(start);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.activeSelf_ = src.activeSelf;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in src.transform)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object CopyInto(object from, object to, Dictionary<object, object> map, int depth = 0)
        {
            foreach (var f in Fields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth + 1, f.DeclaringType.Assembly == StubAsm));
            if (from is Behaviour b) ((Behaviour)to).enabled_ = b.enabled_;
            return to;
        }

        internal static readonly Assembly StubAsm = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Serialized fields of a type and its bases: every non-[NonSerialized] field declared in a stand-in,
        // public or [SerializeField] fields of a serializable type declared in a game script.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly != StubAsm && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                    list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == StubAsm) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface;
        }

        static bool Fillable(Type t)
        {
            return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.Assembly != StubAsm && Serializable(t));
        }

        static object New(Type t)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Copies a serialized value: Objects re-pointed through map, containers and plain classes copied deeply.
        static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth, bool stub)
        {
            if (v == null)
                return !stub && depth < 8 && Fillable(declared) ? FillNulls(New(declared), depth + 1) : null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || (t.IsValueType && t.Assembly == StubAsm) || depth > 10) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1, stub), i);
                return na;
            }
            if (v is IList l && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (var e in l) nl.Add(CopyValue(e, et, map, depth + 1, stub));
                return nl;
            }
            if (v is IDictionary d)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, typeof(object), map, depth + 1, stub);
                return nd;
            }
            if (t.Assembly == typeof(object).Assembly || (!stub && !Serializable(t))) return v;
            return CopyInto(v, New(t), map, depth);
        }

        // As the engine's serializer does: null serialized fields of [Serializable] class, List or array type get empty instances.
        internal static object FillNulls(object obj, int depth = 0)
        {
            if (depth > 7) return obj;
            foreach (var f in Fields(obj.GetType()))
            {
                if (f.DeclaringType.Assembly == StubAsm || !Fillable(f.FieldType)) continue;
                object v = f.GetValue(obj);
                if (v == null) f.SetValue(obj, FillNulls(New(f.FieldType), depth + 1));
                else if (!(v is IEnumerable)) FillNulls(v, depth + 1);
            }
            return obj;
        }
    }
}
