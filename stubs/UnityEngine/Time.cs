// Stand-in for UnityEngine.Time (Unity engine): the virtual clock that EngineLoop.Frame advances.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD;
        internal static bool inFixedStep;
        static float frameDelta, unscaledDelta;
        static float scale = 1f;

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        public static float unscaledDeltaTime { get { return unscaledDelta; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>
        /// Follows the virtual clock that BeginFrame advances, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaledD; } }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            frameDelta = dt * scale;
            timeD += frameDelta;
            unscaledD += dt;
        }

        internal static void Reset()
        {
            timeD = unscaledD = 0;
            frameDelta = unscaledDelta = 0f;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
