// Stand-in for the Unity engine's Random: a seeded pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random mRandom = new System.Random();

        public static void InitState(int seed)
        {
            mRandom = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)mRandom.NextDouble(); }
        }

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

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
