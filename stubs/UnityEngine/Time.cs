// Stand-in for UnityEngine.Time: a fixed 1/30 s frame; timeScale scales deltaTime and time,
// the unscaled clock and realtimeSinceStartup run on.
namespace UnityEngine
{
    public static class Time
    {
        private static float scaledDelta;
        private static float unscaledDelta;
        private static float scaledTime;
        private static float unscaledClock;
        private static float scale = 1f;
        internal static bool inFixedStep;

        /// <summary>
        /// Unity's default is 0.02 s; here it is 1/30 s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 1f / 30f;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float time { get { return scaledTime; } }
        /// <summary>
        /// Counts only the frame seconds passed in, not wall-clock time as Unity does.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledClock; } }

        internal static void ResetClock()
        {
            scaledDelta = unscaledDelta = scaledTime = unscaledClock = 0f;
            scale = 1f;
            frameCount = 0;
            fixedDeltaTime = 1f / 30f;
        }

        internal static void BeginFrame(float seconds)
        {
            frameCount++;
            unscaledDelta = seconds;
            scaledDelta = seconds * scale;
            unscaledClock += seconds;
            scaledTime += scaledDelta;
        }
    }
}
