// Stand-in for the engine's player loop: object registry, lifecycle messages, frame order, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Unlike Unity, where Time.fixedDeltaTime defaults to 0.02 but can be set, the fixed step
        /// here is a constant.
        /// </summary>
        public const float FixedStep = 0.02f;
        // GameObjects created while true are assets (prefabs): no messages, not found, not destroyed by scene loads.
        public static bool MakingAssets;
        public static bool Quitting;
        // Exceptions thrown by scripts' messages and coroutines (logged and swallowed, as the engine does).
        public static readonly List<Exception> Errors = new List<Exception>();
        public static event Action OnUpdate;
        public static event Action OnFrameEnd;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Component> pending = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object o, float t)> destroyQueue = new List<(Object, float)>();
        internal static int cloning, building;
        internal static bool inFrame;
        static bool endPhase;
        static float fixedAccum;

        public static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                Time.Advance(dt);
                Input.NewFrame();
                SceneManager.ProcessLoads(true);
                RunStarts();
                fixedAccum += dt * Time.timeScale;
                float delta = Time.deltaTime;
                // Catch-up steps are not capped here, while Unity limits them through
                // Time.maximumDeltaTime.
                while (fixedAccum >= FixedStep - 1e-5f)
                {
                    fixedAccum -= FixedStep;
                    Time.deltaTime = FixedStep;
                    RunStarts();
                    // No physics step and no collision or trigger messages follow FixedUpdate
                    // here, unlike Unity.
                    Broadcast("FixedUpdate");
                }
                Time.deltaTime = delta;
                RunStarts();
                // Messages go out in the order the components were added; Unity follows its script
                // execution order settings instead.
                Broadcast("Update");
                Raise(OnUpdate);
                Resume(false);
                Broadcast("LateUpdate");
                // No OnGUI or rendering messages are sent here, unlike Unity, which sends them
                // before end-of-frame coroutines resume.
                Raise(OnFrameEnd);
                endPhase = true;
                Resume(true);
                var due = destroyQueue.FindAll(d => d.t <= Time.time);
                destroyQueue.RemoveAll(d => d.t <= Time.time);
                foreach (var d in due) if (d.o) DestroyNow(d.o);
                SceneManager.ProcessLoads(false);
                comps.RemoveAll(c => c.destroyed);
                objects.RemoveAll(g => g.destroyed);
                coroutines.RemoveAll(c => c.done);
            }
            finally { inFrame = endPhase = false; }
        }

        static void Raise(Action hook)
        {
            try { if (hook != null) hook(); }
            catch (Exception e) { LogError(e); }
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < n && !Quitting; i++) Frame(dt);
        }

        public static void Quit()
        {
            if (Quitting) return;
            foreach (var c in comps.ToArray()) if (!c.destroyed && c.awoken) Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
            // Unlike Unity, quitting here sends no OnDisable or OnDestroy and destroys nothing.
            Quitting = true;
        }

        public static void Reset()
        {
            foreach (var r in Roots()) DestroyNow(r);
            objects.Clear(); comps.Clear(); pending.Clear(); coroutines.Clear(); destroyQueue.Clear();
            cloning = building = 0; fixedAccum = 0; inFrame = endPhase = false;
            MakingAssets = Quitting = false;
            Errors.Clear();
            SceneManager.ResetState(); Resources.ResetState(); Time.ResetState(); Input.ResetState(); PlayerPrefs.ResetState();
        }

        public static List<GameObject> Roots() { return objects.FindAll(g => !g.destroyed && g.transform.parent == null); }

        // ---- lifecycle ----
        internal static bool Deferring { get { return cloning > 0 || building > 0; } }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            comps.Add(c);
            if (c is Transform) return;
            if (Deferring) pending.Add(c); else Wake(c);
        }

        // Awake (and OnEnable) for the components queued since index start, unless a scene build is still running.
        internal static void WakeFrom(int start)
        {
            if (Deferring || start >= pending.Count) return;
            var list = pending.GetRange(start, pending.Count - start);
            pending.RemoveRange(start, list.Count);
            foreach (var c in list) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || c.awoken || c.gameObject.isAsset || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Send(c, "Awake");
            if (!c.destroyed && c.Enabled && !c.enabledSent && c.gameObject.activeInHierarchy) { c.enabledSent = true; Send(c, "OnEnable"); }
        }

        // A GameObject became active (on) or inactive in the hierarchy: messages down to its active children.
        internal static void Activation(GameObject go, bool on)
        {
            if (go.isAsset) return;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (on)
                {
                    if (!go.activeInHierarchy) return;
                    if (!c.awoken) { if (!Deferring) Wake(c); }
                    else if (c.Enabled && !c.enabledSent) { c.enabledSent = true; Send(c, "OnEnable"); }
                }
                else
                {
                    if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
                    StopCoroutines(c);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activation(child.gameObject, on);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
                foreach (var g in all)
                {
                    foreach (var c in g.components) { StopCoroutines(c); c.destroyed = true; }
                    g.destroyed = true;
                }
                if (go.transform.parent_ != null) go.transform.parent_.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                // A Transform is silently kept here; Unity also refuses to destroy it but logs an
                // error.
                if (c is Transform) return;
                if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
                if (c.awoken) Send(c, "OnDestroy");
                StopCoroutines(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var t in go.transform.children) Subtree(t.gameObject, all);
        }

        static bool Live(Component c) { return !c.destroyed && c.awoken && c.Enabled && c.gameObject.activeInHierarchy; }

        static void RunStarts()
        {
            int n = comps.Count;
            for (int i = 0; i < n; i++)
            {
                var c = comps[i];
                if (!c.started && Live(c)) { c.started = true; Send(c, "Start"); }
            }
        }

        static void Broadcast(string message)
        {
            int n = comps.Count;
            for (int i = 0; i < n; i++)
            {
                var c = comps[i];
                if (!Live(c) || Method(c.GetType(), message, 0) == null) continue;
                if (!c.started) { c.started = true; Send(c, "Start"); if (!Live(c)) continue; }
                Send(c, message);
            }
        }

        // ---- messages by reflection ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == parameters) { m = mi; break; }
            return methods[(type, name, parameters)] = m;
        }

        internal static void Send(Component c, string message)
        {
            var m = Method(c.GetType(), message, 0);
            if (m != null) Invoke(m, c, null);
        }

        internal static void Call(Component c, string method, object arg)
        {
            var m = Method(c.GetType(), method, 0);
            if (m != null) { Invoke(m, c, null); return; }
            m = Method(c.GetType(), method, 1);
            if (m != null) Invoke(m, c, new[] { arg });
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogError(e.InnerException); return null; }
        }

        static void LogError(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            object y;
            try
            {
                if (!c.routine.MoveNext())
                {   // a finished nested coroutine lets the one waiting on it go on at once
                    c.done = true;
                    var parent = coroutines.Find(p => p.wait == c && !p.done);
                    if (parent != null) Advance(parent);
                    return;
                }
                y = c.routine.Current;
            }
            catch (Exception e) { LogError(e); c.done = true; return; }
            c.frame = Time.frameCount;
            c.endFrame = inFrame && !endPhase ? Time.frameCount : Time.frameCount + 1;
            if (y is IEnumerator e2) y = StartCoroutine(c.owner, e2, null);
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            c.wait = y;
        }

        static bool Ready(Coroutine c, bool end)
        {
            object y = c.wait;
            if (y is WaitForEndOfFrame) return end && Time.frameCount >= c.endFrame;
            if (end) return false;
            if (y is Coroutine k) return k.done;
            if (y is AsyncOperation op) return op.isDone;
            if (Time.frameCount <= c.frame) return false;
            return !(y is WaitForSeconds) || Time.time >= c.until;
        }

        static void Resume(bool end)
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                var c = coroutines[i];
                if (!c.done && !c.owner) c.done = true;
                if (!c.done && Ready(c, end)) Advance(c);
            }
        }

        static void StopCoroutines(Component owner)
        {
            if (owner is MonoBehaviour)
                foreach (var c in coroutines) if (c.owner == owner) c.done = true;
        }
    }
}
