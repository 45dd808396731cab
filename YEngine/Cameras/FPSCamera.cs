/*
 * Drives a camera that either follows an attached game object or moves freely from accumulated
 * input, and keeps it out of a list of collision targets. Callers feed input through
 * RotateTranslate, attach an object with AssignCameraTo and register obstacles with
 * AddCollisionTargets. Update reads that state on each call and tests a small box around the
 * current position against the targets. It then either snaps back to the last non-colliding
 * position or recomputes Position and LookAt from the offsets. Each Update ends by clamping
 * Position to FPSBoundary or to the attached object's limits.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
#endregion

namespace YEngine
{
    public class FPSCamera : Camera
    {
        #region Fields
        /// <summary>
        /// Euler angles summed from RotateTranslate; they are used as the camera rotation only
        /// while no object is attached, and they are never reset.
        /// </summary>
        Vector3 rotation;
        /// <summary>
        /// Movement pending since the last Update, in camera-local axes; Update also reuses it as
        /// scratch space for rotated offsets.
        /// </summary>
        Vector3 translation;
        bool isCollidingWithTargets;
        /// <summary>
        /// Position from the last Update that found no collision; it is restored when the probe box
        /// overlaps a target.
        /// </summary>
        Vector3 safePosition;
        /// <summary>
        /// Camera position relative to the attached object, rotated by the object's orientation
        /// before use.
        /// </summary>
        Vector3 camOffset = new Vector3(-50, 3, 0);
        List<GameObject> targetObjects = new List<GameObject>();
        Vector3 lookatOffset = new Vector3(15, 3, 0);
        BoundingBox cbb, fpsBoundary;
        /// <summary>
        /// minPos and maxPos start at the full float range, so the default clamp changes nothing
        /// until an attached object supplies its own limits.
        /// </summary>
        Vector3 eulerRotation, position, minPos = new Vector3(float.MinValue), maxPos = new Vector3(float.MaxValue);
        GameObject gameObject;
        int targetObjCount;
        Vector3 tempVec;
        #endregion

        #region Properties
        public BoundingBox FPSBoundary
        {
            get { return fpsBoundary; }
            set { fpsBoundary = value; }
        }
        public Vector3 CameraOffset
        {
            get { return camOffset; }
            set { camOffset = value; }
        }

        public Vector3 LookatOffset
        {
            get { return lookatOffset; }
            set { lookatOffset = value; }
        }
        #endregion

        public FPSCamera(GameScreen Parent)
            : base(Parent)
        {
            IsDisposable = false;
        }

        public FPSCamera():base()
        {
            IsDisposable = false;
        }

        /// <summary>
        /// Adds to the pending rotation and translation, so several calls between two Updates sum;
        /// the translation is consumed by the next Update that finds no collision.
        /// </summary>
        public void RotateTranslate(Vector3 Rotation, Vector3 Translation)
        {
            translation += Translation;
            rotation += Rotation;
        }

        public void AssignCameraTo(GameObject gObject)
        {
            gameObject = gObject;
        }

        /// <summary>
        /// Appends only the targets that are visible at the time of the call; later visibility
        /// changes do not remove them, and repeated calls keep adding.
        /// </summary>
        public void AddCollisionTargets(params GameObject[] targets)
        {
            targetObjCount = targets.Length;
            for (int i = 0; i < targetObjCount; i++)
            {
                if(targets[i].Visible)
                    targetObjects.Add(targets[i]);
            }
        }

        /// <summary>
        /// Returns true on the first target whose box overlaps cbb; with no targets it returns
        /// false.
        /// </summary>
        public bool VerifyCollision(BoundingBox cbb)
        {
            if (targetObjects != null)
            {
                targetObjCount = targetObjects.Count;
                for (int i = 0; i < targetObjCount; i++)
                {
                    if (YEngineUtilities.TestCollisionBoundingBoxes(cbb, targetObjects[i].BoundingBox))
                        return true;
                }
            }
            return false;
        }

        public override void Update()
        {
            if (gameObject != null)
            {
                eulerRotation = gameObject.EulerRotation;
                position = gameObject.Position;
                minPos = gameObject.MinPosition;
                maxPos = gameObject.MaxPosition;
            }
            else
                eulerRotation = rotation;

            // The probe box spans 5 units each way from the position set by the previous Update,
            // e.g. (0,0,0) gives a box from (-5,-5,-5) to (5,5,5).
            cbb = new BoundingBox(Position - new Vector3(5, 5, 5), Position + new Vector3(5, 5, 5));
            isCollidingWithTargets = VerifyCollision(cbb);

            // On overlap the camera jumps back to safePosition, and Rotation and LookAt keep their
            // previous values for this call; pending translation is not cleared on this path.
            if (isCollidingWithTargets)
                Position = safePosition;
            else
            {
                safePosition = Position;

                Rotation = MathUtil.Vector3ToMatrix(eulerRotation); 
                
                if (gameObject != null)
                {
                    // Follow mode: with an identity rotation and the object at the origin, LookAt
                    // becomes (15,3,0) and Position becomes (-50,3,0).
                    LookAt = position;
                    translation = Vector3.Transform(lookatOffset, Rotation);
                    LookAt += translation;

                    Position = position;
                    translation = Vector3.Transform(camOffset, Rotation);
                    Position += translation;
                }
                else
                {
                    // Free mode: pending translation is turned by Rotation first, so a move is
                    // taken along the camera's rotated axes rather than the world axes.
                    Position += Vector3.Transform(translation, Rotation);
                    LookAt = Position + Vector3.Transform(lookatOffset, Rotation);
                }
                // Cleared so that each RotateTranslate amount is applied only once.
                translation = Vector3.Zero;
            }

            // An all-zero FPSBoundary, its default, falls back to minPos and maxPos; any other
            // boundary wins even when an object is attached. The clamp also applies to a restored
            // safePosition.
            if (fpsBoundary.Min == Vector3.Zero && fpsBoundary.Max == Vector3.Zero)
            {
                tempVec = Position;
                tempVec.X = MathHelper.Clamp(tempVec.X, minPos.X, maxPos.X);
            tempVec.Y = MathHelper.Clamp(tempVec.Y, minPos.Y, maxPos.Y);
            tempVec.Z = MathHelper.Clamp(tempVec.Z, minPos.Z, maxPos.Z);
                Position = tempVec;            
            }
            else 
            {
                tempVec = Position;
                tempVec.X = MathHelper.Clamp(tempVec.X, fpsBoundary.Min.X, fpsBoundary.Max.X);
                tempVec.Y = MathHelper.Clamp(tempVec.Y, fpsBoundary.Min.Y, fpsBoundary.Max.Y);
                tempVec.Z = MathHelper.Clamp(tempVec.Z, fpsBoundary.Min.Z, fpsBoundary.Max.Z);
                Position = tempVec;
            }
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing)
                {
                }
            }
        }

    }

}
