// Stand-in for Unity's Random (no Unity here): Range(int, int) leaves out max, Range(float, float) takes both ends;
// the seed can be set (Random.seed, InitState) so that a run repeats.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng;
        static int current;

        static Random()
        {
            InitState(Environment.TickCount);
        }

        public static int seed
        {
            get { return current; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            current = seed;
            rng = new System.Random(seed);
        }

        // 0..1, both ends included.
        static float Value()
        {
            return rng.Next(0x1000001) / (float)0x1000000;
        }

        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            return min < max ? (int)(min + rng.NextInt64((long)max - min)) : (int)(min - rng.NextInt64((long)min - max));
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * Value();
        }
    }
}
