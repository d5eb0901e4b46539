// Stand-in for UnityEngine.Time: advanced by Engine.Frame (scaled and unscaled clocks).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // Unlike Unity, which caps deltaTime at Time.maximumDeltaTime, any dt passes through
            // here.
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void ResetState()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
