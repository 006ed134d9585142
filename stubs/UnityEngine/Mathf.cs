// Stand-in for UnityEngine's Mathf, Random, Ray, AnimationCurve (linear between keys) and Keyframe.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Epsilon = float.Epsilon;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Round(float f) { return (float)Math.Round(f); }   // banker's rounding, as Unity
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// This seeds a System.Random, so a given seed yields other numbers than Unity's own
        /// generator does.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            double f = rng.Next() / (double)(int.MaxValue - 1);
            return min + (max - min) * (float)f;
        }

        // max exclusive; min when the range is empty.
        public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
    }

    public struct Ray
    {
        Vector3 originV, directionV;

        public Ray(Vector3 origin, Vector3 direction) { originV = origin; directionV = direction.normalized; }

        public Vector3 origin { get { return originV; } set { originV = value; } }
        public Vector3 direction { get { return directionV; } set { directionV = value.normalized; } }

        public Vector3 GetPoint(float distance) { return originV + directionV * distance; }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Linear between keys (Unity uses tangents), clamped outside; no keys: 0.
    public class AnimationCurve
    {
        Keyframe[] keyframes;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])keyframes.Clone(); }
            set { keyframes = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        }

        public float Evaluate(float time)
        {
            if (keyframes.Length == 0) return 0f;
            int i = Gradient.Segment(keyframes.Length, k => keyframes[k].time, time, out float f);
            float v0 = keyframes[i].value, v1 = keyframes[Math.Min(i + 1, keyframes.Length - 1)].value;
            return v0 + (v1 - v0) * f;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
    }
}
