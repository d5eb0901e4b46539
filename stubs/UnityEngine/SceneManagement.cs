// Stand-in for UnityEngine.SceneManagement: scenes are builders registered by name (the host's), loaded single or additive.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> requests = new List<(string, LoadSceneMode, AsyncOperation)>();
        static string active = "";

        public static void AddBuilder(string sceneName, Action build) { builders[sceneName] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        // Outside a frame the load happens at once; a script's call is carried out at the end of the frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Engine.inFrame) requests.Add((sceneName, mode, null));
            else Load(sceneName, mode);
        }

        // Completes on the next frame: progress 0 until then, 1 and isDone after.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            requests.Add((sceneName, mode, op));
            return op;
        }

        // Called by Engine.Frame: at its start (async loads asked before this frame) and at its end (LoadScene).
        internal static void ProcessLoads(bool frameStart)
        {
            var todo = requests.FindAll(r => frameStart ? r.op != null : r.op == null);
            foreach (var r in todo)
            {
                requests.Remove(r);
                Load(r.name, r.mode);
                if (r.op != null) r.op.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in Engine.Roots()) if (!root.dontDestroy) Engine.DestroyNow(root);
                active = name;
            }
            int start = Engine.pending.Count;
            Engine.building++;
            try { build(); }
            finally { Engine.building--; }
            Engine.WakeFrom(start);
        }

        internal static void ResetState()
        {
            builders.Clear(); requests.Clear();
            active = "";
        }
    }
}
