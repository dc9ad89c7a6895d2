// Stand-in for the Unity engine's Random: numbers from a .NET pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random mRandom = new System.Random();

        // Float range includes max, int range excludes it, as in Unity.
        public static float Range(float min, float max)
        {
            return min + (float)mRandom.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return mRandom.Next(min, max);
        }
    }
}
