// Stand-in for UnityEngine.Random: a seeded generator shared by the scripts.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// A fixed seed makes every run repeat the same numbers, and no seed reproduces Unity's
        /// sequence, since Unity uses its own generator and starts from a different seed each run.
        /// </summary>
        static System.Random s_Random = new System.Random(0);

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int in [min, max); min when max is not above it.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.sqrMagnitude > 1f || v.sqrMagnitude < 1e-6f);
                return v.normalized;
            }
        }

        public static Vector3 insideUnitSphere
        {
            get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * 2f * Mathf.PI, r = (float)System.Math.Sqrt(value);
                return new Vector2((float)System.Math.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }
    }
}
