// Unity engine stand-in: Time. One frame is 1/60 s of unscaled time; fixed steps are 0.02 s of
// scaled time.
namespace UnityEngine
{
    public static class Time
    {
        internal const double s_UnscaledFrame = 1.0 / 60.0;
        internal static double s_Time;
        internal static double s_FixedTime;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        private static float s_TimeScale = 1f;

        /// <summary>Inside FixedUpdate this is the fixed step's time, as in the engine.</summary>
        public static float time => (float)(s_InFixedStep ? s_FixedTime : s_Time);

        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;

        public static float fixedDeltaTime => 0.02f;

        public static int frameCount => s_FrameCount;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        internal static void Reset()
        {
            s_Time = s_FixedTime = 0;
            s_DeltaTime = 0;
            s_FrameCount = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
        }
    }
}
