// Stand-in for the Unity engine's Time: clocks that PlayerLoopRunner.RunFrame advances. realtimeSinceStartup is the sum of the unscaled frame times that the driver passes, so a driver that passes wall-clock time gets wall-clock time and a test gets the time it chose.
namespace UnityEngine
{
    public static class Time
    {
        private static float sTimeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        private const float maximumDeltaTime = 0.3333333f;

        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float deltaSeconds)
        {
            if (deltaSeconds < 0f)
            {
                deltaSeconds = 0f;
            }
            frameCount++;
            unscaledDeltaTime = deltaSeconds;
            unscaledTime += deltaSeconds;
            realtimeSinceStartup += deltaSeconds;
            deltaTime = Mathf.Min(deltaSeconds, maximumDeltaTime) * sTimeScale;
            time += deltaTime;
        }
    }
}
