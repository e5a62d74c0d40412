// Stand-in for UnityEngine.Random: a number in a range.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rnd = new System.Random();

        /// <summary>A float from min to max.</summary>
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
    }
}
