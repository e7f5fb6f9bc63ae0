// Stand-in for UnityEngine.Random: a seeded generator (xorshift128) so runs repeat exactly. The seed is
// reset by Player.Boot; InitState sets it.
using System;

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

        [Serializable]
        public struct State
        {
            internal uint a, b, c, d;
        }

        public static State state
        {
            get { return new State { a = s0, b = s1, c = s2, d = s3 }; }
            set { s0 = value.a; s1 = value.b; s2 = value.c; s3 = value.d; }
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

        // A float in [min, max].
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // An int in [min, max); min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return min + (int)(Next() % (uint)(max - min));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * Mathf.PI);
                float radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v = onUnitSphere;
                return v * Mathf.Pow(value, 1f / 3f);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, 2f * Mathf.PI);
                float r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
            }
        }

        public static Quaternion rotation
        {
            get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
        }

        public static Color ColorHSV()
        {
            return new Color(value, value, value, 1f);
        }
    }
}
