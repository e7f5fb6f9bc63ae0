// Stand-in for UnityEngine.Time: game time that advances a fixed step (Player.FrameTime, 1/30 s) every
// frame. realtimeSinceStartup follows the same step, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        private const float FixedStep = 0.02f;

        private static double timeValue;
        private static float deltaTimeValue;
        private static int frameCountValue;
        private static double fixedTimeValue;
        internal static bool inFixedStep;

        public static float time { get { return (float)timeValue; } }
        public static double timeAsDouble { get { return timeValue; } }
        // Inside FixedUpdate, the fixed step (as in Unity).
        public static float deltaTime { get { return inFixedStep ? FixedStep : deltaTimeValue; } }
        public static float unscaledDeltaTime { get { return deltaTimeValue; } }
        public static float realtimeSinceStartup { get { return (float)timeValue; } }
        public static int frameCount { get { return frameCountValue; } }

        internal static void Reset()
        {
            timeValue = 0;
            deltaTimeValue = 0f;
            frameCountValue = 0;
            fixedTimeValue = 0;
            inFixedStep = false;
        }

        // The fixed steps due in this frame: as many 0.02 s steps as fit into the game time that has
        // passed (so FixedUpdate runs 1 or 2 times a frame).
        internal static int TakeFixedSteps()
        {
            int steps = 0;
            while (fixedTimeValue + FixedStep <= timeValue + 1e-9 && steps < 100)
            {
                fixedTimeValue += FixedStep;
                steps++;
            }
            return steps;
        }

        internal static void Advance()
        {
            frameCountValue++;
            deltaTimeValue = UnityStandIn.Player.FrameTime;
            timeValue += deltaTimeValue;
        }
    }
}
