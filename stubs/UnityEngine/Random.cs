// Plain stand-in for the Unity engine: random numbers, seeded anew by Host.Reset so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        internal static System.Random generator = new System.Random(0);

        /// <summary>
        /// With ints the maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }
}
