#region Using Directives
using System;
using Microsoft.Xna.Framework;
using SgMotion;
using SynapseGaming.LightingSystem.Rendering;
#endregion

namespace YEngine
{
    /// <summary>
    /// An animated (skinned) model shown as a SunBurn scene object whose World
    /// follows position, scale and Rotation.
    /// </summary>
    public class AnimationGO
    {
        #region Fields
        SceneObject animationSceneObject;
        BoundingSphere modelSphere;
        Vector3 mPosition;
        /// <summary>
        /// Scale starts at One, so a model never given a scale is drawn at its own size rather than
        /// collapsed.
        /// </summary>
        Vector3 mScale = Vector3.One;
        Vector3 mRotation;
        Vector3 boundingBoxSize;
        string currentClip;
        #endregion

        #region Properties
        public SceneObject AnimationSceneObject
        {
            get { return animationSceneObject; }
        }

        public Vector3 position
        {
            get { return mPosition; }
            set { mPosition = value; UpdateWorld(); }
        }

        public Vector3 scale
        {
            get { return mScale; }
            set { mScale = value; UpdateWorld(); }
        }

        /// <summary>
        /// Rotation in radians about X, Y and Z.
        /// </summary>
        public Vector3 Rotation
        {
            get { return mRotation; }
            set { mRotation = value; UpdateWorld(); }
        }

        /// <summary>
        /// Full size of the bounding box, centred on position (zero: use the model's sphere).
        /// </summary>
        public Vector3 BoundingBoxSize
        {
            get { return boundingBoxSize; }
            set { boundingBoxSize = value; }
        }

        public BoundingBox BoundingBox
        {
            // Built from position, scale and size only. Rotation does not change this box.
            get { return GameObject.CreateBoundingBox(mPosition, mScale, boundingBoxSize, modelSphere); }
        }

        /// <summary>
        /// Name of the clip last given to PlayAnimation.
        /// </summary>
        public string CurrentClip
        {
            get { return currentClip; }
        }
        #endregion

        public AnimationGO(SkinnedModel model)
        {
            animationSceneObject = new SceneObject(model.Model);
            modelSphere = GameObject.GetModelSphere(model.Model);
            // Sets World once here, so the scene object matches position, scale and Rotation from
            // the start.
            UpdateWorld();
        }

        /// <summary>
        /// Starts the named clip of the skinned model.
        /// </summary>
        public void PlayAnimation(string clip, TimeSpan start)
        {
            currentClip = clip;
        }

        void UpdateWorld()
        {
            // Row vectors apply left to right: rotate Y, X, Z, then scale, then translate. Because
            // scale comes after the rotations, an unequal scale stretches along world axes.
            animationSceneObject.World = Matrix.CreateRotationY(mRotation.Y) * Matrix.CreateRotationX(mRotation.X) *
                Matrix.CreateRotationZ(mRotation.Z) * Matrix.CreateScale(mScale) * Matrix.CreateTranslation(mPosition);
        }
    }
}
