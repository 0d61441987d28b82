// Stand-in for the Unity engine: Time. A fixed 1/30 s a frame times Time.timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 30f;
        internal static float s_deltaTime, s_time, s_realtime;
        internal static int s_frameCount;
        public static float timeScale = 1f;
        public static float deltaTime { get { return s_deltaTime; } }
        public static float time { get { return s_time; } }
        public static float realtimeSinceStartup { get { return s_realtime; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float fixedDeltaTime { get; set; } = FrameLength;

        internal static void BeginFrame()
        {
            s_frameCount++;
            s_deltaTime = FrameLength * timeScale;
            s_time += s_deltaTime;
            // realtimeSinceStartup grows by a fixed step each frame here, not by real elapsed time
            // as in Unity.
            s_realtime += FrameLength;
        }
    }
}
