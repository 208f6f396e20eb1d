// Unity engine stand-in: Random, as the engine defines it.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Generator = new System.Random(Environment.TickCount);

        // Reseeds the generator: the same seed gives the same sequence.
        public static void InitState(int seed)
        {
            s_Generator = new System.Random(seed);
        }

        // A float in 0..1, both ends included (2^24 + 1 evenly spaced values).
        private static float NextInclusive01()
        {
            return s_Generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);
        }

        // minInclusive..maxInclusive, both ends included; the bounds may come in either order.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = NextInclusive01();
            float result = minInclusive + (maxInclusive - minInclusive) * t;
            float lo = Math.Min(minInclusive, maxInclusive);
            float hi = Math.Max(minInclusive, maxInclusive);
            if (result < lo) result = lo;
            if (result > hi) result = hi;
            return result;
        }

        // minInclusive..maxExclusive-1. Equal bounds give minInclusive. Swapped bounds are swapped back,
        // the engine keeping the first argument reachable and the second not: Range(5, 2) gives 3, 4 or 5.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            long span = Math.Abs((long)maxExclusive - minInclusive);
            long r = s_Generator.NextInt64(0, span);
            if (minInclusive < maxExclusive)
                return (int)(minInclusive + r);
            return (int)(minInclusive - r);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    float x = Range(-1F, 1F), y = Range(-1F, 1F), z = Range(-1F, 1F);
                    if (x * x + y * y + z * z <= 1F)
                        return new Vector3(x, y, z);
                }
            }
        }
    }
}
