using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Rendering;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// A static model in the SunBurn scene: the engine body that holds position, rotation and scale,
    /// and the scene object that draws it with the world matrix built from that body.
    /// </summary>
    public class SunburnObject
    {
        #region FIELDS
        public GameObject body;
        public Matrix World = Matrix.Identity;
        public SceneObject sceneObject;

        /// <summary>
        /// When set, the rotations are applied in the inverse order (Y, then X, then Z),
        /// as the weapons, aims and missiles are built.
        /// </summary>
        public bool inverseWorld;
        #endregion

        /// <summary>
        /// Rebuilds World from the body's scale, euler rotation and position and hands it to the scene object.
        /// </summary>
        public void UpdateWorld()
        {
            // With no body, World keeps its last value and the scene object is left alone.
            if (body == null)
                return;

            Vector3 rot = body.EulerRotation;
            // XNA applies the leftmost factor first: Y, X, Z here and X, Y, Z below.
            if (inverseWorld)
            {
                World = Matrix.CreateRotationY(rot.Y) * Matrix.CreateRotationX(rot.X) * Matrix.CreateRotationZ(rot.Z);
            }
            else
            {
                World = Matrix.CreateRotationX(rot.X) * Matrix.CreateRotationY(rot.Y) * Matrix.CreateRotationZ(rot.Z);
            }
            // Translation comes last so the model turns about its own origin before moving to
            // Position.
            World *= Matrix.CreateScale(body.Scale) * Matrix.CreateTranslation(body.Position);

            if (sceneObject != null)
                sceneObject.World = World;
        }
    }
}
