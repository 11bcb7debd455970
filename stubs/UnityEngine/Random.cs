// Stand-in for Unity's UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>From 0 to 1.</summary>
        public static float value { get { return (float)generator.NextDouble(); } }

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
