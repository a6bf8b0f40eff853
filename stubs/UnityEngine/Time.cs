// Stand-in for Unity's Time (engine, plain stand-in): one frame is 1/30 s of unscaled time, game time runs at timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 30f;
        internal static float levelLoadTime;

        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float timeSinceLevelLoad
        {
            get { return time - levelLoadTime; }
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameLength;
            unscaledTime += FrameLength;
            // Unlike Unity's measured frame time, deltaTime is always 1/30 times timeScale, e.g.
            // 1/60 s at timeScale 0.5.
            deltaTime = FrameLength * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f;
            frameCount = 0;
        }
    }
}
