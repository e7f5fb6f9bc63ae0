// Stand-in for UnityEngine.Random: a seeded generator (xorshift128) so runs repeat exactly. The seed is
// reset by Player.Boot; InitState sets it.
namespace UnityEngine
{
    public static class Random
    {
        public const int DefaultSeed = 12345;

        private static uint s0, s1, s2, s3;

        static Random()
        {
            InitState(DefaultSeed);
        }

        public static void InitState(int seed)
        {
            // Spread the seed over the four words (a small linear congruential step).
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
            if ((s0 | s1 | s2 | s3) == 0)
                s0 = 1;
        }

        private static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // A float in [0, 1].
        public static float value
        {
            get { return (Next() & 0x7FFFFF) / (float)0x7FFFFF; }
        }

        // An int in [min, max); min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return min + (int)(Next() % (uint)(max - min));
        }
    }
}
