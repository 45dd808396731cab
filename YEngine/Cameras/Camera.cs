#region Using Directives
using System;
using Microsoft.Xna.Framework;
#endregion

namespace YEngine
{
    /// <summary>
    /// A look-at camera: Position and LookAt give the view, the back buffer's
    /// aspect ratio the projection.
    /// </summary>
    public class Camera : IDisposable
    {
        #region Fields
        Vector3 position;
        /// <summary>
        /// A default camera at the origin looks down -Z.
        /// </summary>
        Vector3 lookAt = Vector3.Forward;
        Matrix rotation = Matrix.Identity;
        bool isDisposable = true;
        #endregion

        #region Properties
        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector3 LookAt
        {
            get { return lookAt; }
            set { lookAt = value; }
        }

        /// <summary>
        /// Orientation that derived cameras use to place Position and LookAt.
        /// </summary>
        public Matrix Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public bool IsDisposable
        {
            get { return isDisposable; }
            set { isDisposable = value; }
        }

        public Matrix ViewMatrix
        {
            // Position and LookAt must differ, and the view direction must not be parallel to Up,
            // or the matrix degenerates.
            get { return Matrix.CreateLookAt(position, lookAt, Vector3.Up); }
        }

        public Matrix ProjectionMatrix
        {
            get
            {
                // 45-degree field of view, with the near plane at 1 and the far plane at 10000.
                // The aspect ratio is re-read on every access, so 1280x720 gives about 1.78.
                return Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4,
                    Engine.GraphicsDevice.Viewport.AspectRatio, 1f, 10000f);
            }
        }
        #endregion

        #region Constructors
        public Camera()
        {
        }

        public Camera(GameScreen parent)
        {
        }

        public Camera(Vector3 position, Vector3 lookAt)
        {
            this.position = position;
            this.lookAt = lookAt;
        }
        #endregion

        /// <summary>
        /// Called once a frame; the base camera has nothing to move.
        /// </summary>
        public virtual void Update()
        {
        }

        #region IDispose
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
