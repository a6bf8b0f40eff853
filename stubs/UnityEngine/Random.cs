// Stand-in for Unity's Random (engine, plain stand-in: seedable through InitState).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned here, while Unity's float Range
            // can return max.
            return min + (max - min) * (float)generator.NextDouble();
        }

        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }
    }
}
