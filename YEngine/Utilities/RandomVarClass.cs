#region Using Directives
using System;
using Microsoft.Xna.Framework;
#endregion

namespace YEngine
{
    /// <summary>
    /// Random numbers from one shared generator.
    /// </summary>
    public static class RandomVarClass
    {
        /// <summary>
        /// One generator for all callers. Separate Random objects made close together can get the
        /// same time-based seed and repeat each other.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// A float in [0, 1).
        /// </summary>
        public static float GetRandomFloat()
        {
            return (float)random.NextDouble();
        }

        /// <summary>
        /// An int in [min, max): max itself is never returned.
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            // max is excluded, and min == max returns min. A min above max throws
            // ArgumentOutOfRangeException.
            return random.Next(min, max);
        }

        /// <summary>
        /// A point in the box from min to max.
        /// </summary>
        public static Vector3 GetRandomVector3(Vector3 min, Vector3 max)
        {
            // Each axis takes its own random value, so every axis is independent of the others.
            return new Vector3(MathHelper.Lerp(min.X, max.X, GetRandomFloat()),
                MathHelper.Lerp(min.Y, max.Y, GetRandomFloat()),
                MathHelper.Lerp(min.Z, max.Z, GetRandomFloat()));
        }
    }
}
