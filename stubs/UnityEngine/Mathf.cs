// Plain stand-in for the Unity engine: float maths.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;

        public static float Sin(float f) => MathF.Sin(f);

        public static float Cos(float f) => MathF.Cos(f);

        public static float Pow(float f, float p) => MathF.Pow(f, p);

        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

        /// <summary>
        /// Unity also clamps this result to 0..length.
        /// </summary>
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    }
}
