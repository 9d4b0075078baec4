// Stand-in for the Unity engine: Time on a fixed step, so runs are repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 0.02f;

        public static float time { get; private set; }

        public static float unscaledTime
        {
            get { return time; }
        }

        public static float deltaTime
        {
            get { return Step; }
        }

        public static float fixedDeltaTime
        {
            get { return Step; }
        }

        internal static void Advance()
        {
            time += Step;
        }

        internal static void Reset()
        {
            time = 0f;
        }
    }
}
