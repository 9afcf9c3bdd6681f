// Stand-in for UnityEngine.Time: simulated frame time, advanced by Loop.Frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; } = 0f;
        public static float unscaledDeltaTime { get; private set; } = 0f;
        public static float time { get; private set; } = 0f;
        public static float unscaledTime { get; private set; } = 0f;
        public static float realtimeSinceStartup { get; private set; } = 0f;
        public static int frameCount { get; private set; } = 0;
        public static float fixedDeltaTime { get; private set; } = 0.02f;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
            unscaledTime += dt;
            // This follows the simulated steps, not the wall clock as in Unity.
            realtimeSinceStartup += dt;
            frameCount++;
        }
    }
}
