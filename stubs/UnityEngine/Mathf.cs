// Stand-in for the Unity engine (UnityEngine): Mathf and Random (seeded, repeatable). Not Unity's code.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Acos(float f) => (float)Math.Acos(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Min(params float[] v) { if (v.Length == 0) return 0; float m = v[0]; foreach (float f in v) if (f < m) m = f; return m; }
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Log(float f) => (float)Math.Log(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
        public static float LerpAngle(float a, float b, float t)
        {
            float d = Repeat(b - a, 360f);
            if (d > 180f) d -= 360f;
            return a + d * Clamp01(t);
        }
        public static float MoveTowards(float cur, float target, float maxDelta) => Math.Abs(target - cur) <= maxDelta ? target : cur + Sign(target - cur) * maxDelta;
        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            t = -2f * t * t * t + 3f * t * t;
            return to * t + from * (1f - t);
        }
        public static float SmoothDamp(float cur, float target, ref float vel, float smoothTime, float maxSpeed, float dt)
        {
            // critically damped spring, exact for a constant target
            smoothTime = Math.Max(0.0001f, smoothTime);
            if (dt <= 0) return cur;
            float omega = 2f / smoothTime, x = omega * dt;
            float e = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = cur - target, maxChange = maxSpeed * smoothTime;
            change = Clamp(change, -maxChange, maxChange);
            float tgt = cur - change;
            float temp = (vel + omega * change) * dt;
            vel = (vel - omega * temp) * e;
            float r = tgt + (change + temp) * e;
            if ((target - cur > 0f) == (r > target)) { r = target; vel = (r - target) / dt; }
            return r;
        }
        public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
        public static float DeltaAngle(float cur, float target) { float d = Repeat(target - cur, 360f); if (d > 180f) d -= 360f; return d; }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is a 32-bit xorshift that starts from a fixed seed, so each run draws the
        /// same numbers, and they are not Unity's. Unity seeds differently on each run unless
        /// InitState is called.
        /// </summary>
        static uint s = 12345;
        internal static void ResetState() { s = 12345; }
        public static void InitState(int seed) { s = (uint)seed; if (s == 0) s = 0x9E3779B9; }
        [Obsolete] public static int seed { get { return (int)s; } set { InitState(value); } }
        static uint Next() { s ^= s << 13; s ^= s >> 17; s ^= s << 5; return s; }
        static float Unit() => (Next() & 0xFFFFFF) / (float)0xFFFFFF; // [0,1] inclusive
        public static float value => Unit();
        public static float Range(float min, float max) => min + (max - min) * Unit();
        public static int Range(int min, int max) => max <= min ? min : min + (int)(Next() % (uint)(max - min));
    }
}
