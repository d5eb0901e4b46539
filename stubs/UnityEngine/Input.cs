// Stand-in for UnityEngine.Input: state set by the host or tests; button down/up edges derived per frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches == null ? 0 : touches.Length; } }
        static readonly bool[] held = new bool[3], now = new bool[3], before = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetMouseButton(int button, bool down) { held[button] = down; }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool GetMouseButton(int button) { return now[button]; }
        public static bool GetMouseButtonUp(int button) { return !now[button] && before[button]; }
        /// <summary>
        /// An axis never given to SetAxis reads as 0 here, whereas Unity throws an
        /// ArgumentException for an axis that is not set up in the input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

        internal static void NewFrame()
        {
            for (int i = 0; i < 3; i++) { before[i] = now[i]; now[i] = held[i]; }
        }

        internal static void ResetState()
        {
            mousePosition = Vector3.zero;
            touches = new Touch[0];
            for (int i = 0; i < 3; i++) held[i] = now[i] = before[i] = false;
            axes.Clear();
        }
    }
}
