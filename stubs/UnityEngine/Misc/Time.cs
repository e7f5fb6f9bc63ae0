// Stand-in for UnityEngine.Time: game time that advances a fixed step (Player.FrameTime, 1/30 s) every
// frame, scaled by timeScale. realtimeSinceStartup follows the unscaled step, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue;
        internal static double unscaledTimeValue;
        internal static float deltaTimeValue;
        internal static float unscaledDeltaTimeValue;
        internal static int frameCountValue;
        internal static float step = 1f / 30f;

        public static float time { get { return (float)timeValue; } }
        public static double timeAsDouble { get { return timeValue; } }
        public static float timeSinceLevelLoad { get { return (float)(timeValue - levelLoadTime); } }
        // Inside FixedUpdate, the fixed step (as in Unity).
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; } }
        public static float unscaledDeltaTime { get { return unscaledDeltaTimeValue; } }
        public static float unscaledTime { get { return (float)unscaledTimeValue; } }
        public static float smoothDeltaTime { get { return deltaTimeValue; } }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeValue; } }
        public static double realtimeSinceStartupAsDouble { get { return unscaledTimeValue; } }
        public static int frameCount { get { return frameCountValue; } }
        internal static double fixedTimeValue;
        internal static bool inFixedStep;

        public static float fixedTime { get { return (float)fixedTimeValue; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int captureFramerate { get; set; }

        private static float timeScaleValue = 1f;

        public static float timeScale
        {
            get { return timeScaleValue; }
            set { timeScaleValue = value < 0f ? 0f : value; }
        }

        internal static double levelLoadTime;

        internal static void Reset()
        {
            timeValue = 0;
            unscaledTimeValue = 0;
            deltaTimeValue = 0f;
            unscaledDeltaTimeValue = 0f;
            frameCountValue = 0;
            timeScaleValue = 1f;
            fixedDeltaTime = 0.02f;
            levelLoadTime = 0;
            fixedTimeValue = 0;
            inFixedStep = false;
        }

        // The fixed steps due in this frame: as many fixedDeltaTime steps as fit into the game time
        // that has passed (so FixedUpdate runs 0, 1 or 2 times a frame at the default 0.02 s).
        internal static int TakeFixedSteps()
        {
            int steps = 0;
            if (fixedDeltaTime <= 0f)
                return 0;
            while (fixedTimeValue + fixedDeltaTime <= timeValue + 1e-9 && steps < 100)
            {
                fixedTimeValue += fixedDeltaTime;
                steps++;
            }
            return steps;
        }

        internal static void Advance()
        {
            frameCountValue++;
            unscaledDeltaTimeValue = step;
            unscaledTimeValue += step;
            deltaTimeValue = step * timeScaleValue;
            timeValue += deltaTimeValue;
        }
    }
}
