#region Using Directives
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace YEngine
{
    /// <summary>
    /// Small drawing and angle helpers.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// A 1x1 texture of the given color, to stretch into rectangles.
        /// </summary>
        public static Texture2D DrawRectangle(Color color)
        {
            // Each call makes a new GPU texture, so keep the result instead of calling this every
            // frame.
            Texture2D texture = new Texture2D(Engine.GraphicsDevice, 1, 1);
            texture.SetData(new Color[] { color });
            return texture;
        }

        /// <summary>
        /// The angle brought into [-Pi, Pi].
        /// </summary>
        public static float WrapAngle(float angle)
        {
            // For example, 3π/2 comes back as -π/2.
            return MathHelper.WrapAngle(angle);
        }
    }

    public static class MathUtil
    {
        /// <summary>
        /// Rotation matrix from Euler angles: X pitch, Y yaw, Z roll (radians).
        /// </summary>
        public static Matrix Vector3ToMatrix(Vector3 euler)
        {
            // CreateFromYawPitchRoll takes yaw, pitch, roll, so the components go in the order Y,
            // X, Z.
            return Matrix.CreateFromYawPitchRoll(euler.Y, euler.X, euler.Z);
        }
    }

    public static class YEngineUtilities
    {
        public static bool Exists<T>(List<T> list, Predicate<T> match)
        {
            // A null list throws NullReferenceException.
            return list.Exists(match);
        }

        public static bool TestCollisionBoundingBoxes(BoundingBox a, BoundingBox b)
        {
            return a.Intersects(b);
        }
    }
}
