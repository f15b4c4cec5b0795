// Stand-in for Unity's Time (no Unity here): simulated time in fixed frames of 0.02 s times timeScale, advanced by
// the player's frame loop; timeScale 0 stops scaled time.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 0.02f;
        internal static double now, levelStart;
        internal static int frames;
        static float scale = 1f;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime { get; private set; } = Step;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(now - levelStart); }
        }

        internal static void Advance()
        {
            frames++;
            deltaTime = Step * scale;
            now += 0.02 * scale;
        }

        internal static void Reset()
        {
            now = levelStart = 0;
            frames = 0;
            scale = 1f;
            deltaTime = Step;
        }
    }
}
