// Stand-in for the Unity engine's Time (the engine itself is not rebuilt): the host's frames advance it.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float mScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale { get { return mScale; } set { mScale = Math.Max(0f, value); } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * mScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            mScale = 1f;
            time = deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
