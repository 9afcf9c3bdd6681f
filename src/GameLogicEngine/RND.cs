using System;
using UnityEngine;

namespace GameLogicEngine
{
    /// <summary>
    /// Random numbers from a generator of its own, apart from UnityEngine.Random, which seeds it.
    /// </summary>
    public class RND
    {
        private System.Random random = new System.Random(UnityEngine.Random.Range(0, int.MaxValue));

        /// <summary>
        /// A whole number from min to max, max excluded.
        /// </summary>
        public int GetRandomInt(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// A random direction as a vector of length 1.
        /// </summary>
        public Vector2 GetUniteCircle()
        {
            double angle = random.NextDouble() * 2.0 * Math.PI;
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        /// <summary>
        /// A normal sample scaled so three standard deviations reach 1, clamped to -1..1.
        /// </summary>
        public float NormalDistribution11()
        {
            double u1 = 1.0 - random.NextDouble();
            double u2 = random.NextDouble();
            double normal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
            return Mathf.Clamp((float)(normal / 3.0), -1f, 1f);
        }

        /// <summary>
        /// A number from min to max, max excluded.
        /// </summary>
        public float Range(float min, float max)
        {
            return min + (float)(random.NextDouble() * (max - min));
        }
    }
}
