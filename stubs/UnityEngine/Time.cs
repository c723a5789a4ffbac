// Stand-in for the Unity engine: Time, the clock that PlayerLoop advances frame by frame (the
// real-time clock too, so that a run is the same whatever the speed of the machine).
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * s_TimeScale;
            realtimeSinceStartup += dt;
            time += deltaTime;
        }

        /// <summary>
        /// A new scene's frame: the clocks run on from the process's start, as in Unity, since the
        /// game's objects that outlive the reset keep times read off them (a view's next refresh).
        /// </summary>
        internal static void ResetClock()
        {
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            s_TimeScale = 1f;
        }
    }
}
