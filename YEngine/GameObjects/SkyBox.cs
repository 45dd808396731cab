/*
 * Draws a cube-mapped sky model that moves with the camera. The constructor caches the model's
 * absolute bone transforms and puts the given effect on every mesh part, so Draw only sets
 * parameters and draws. Draw reads Engine.GraphicsDevice and Engine.camera, so both must be set
 * before it is called.
 */
#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace YEngine
{
    /// <summary>
    /// A cube-mapped sky drawn around the camera, behind everything else.
    /// The effect has World, View, Projection and SkyBoxTexture parameters.
    /// </summary>
    public class SkyBox
    {
        #region Fields
        Model model;
        Effect effect;
        TextureCube texture;
        Vector3 position;
        Matrix[] boneTransforms;
        float size = 1f;
        bool isDisposable = true;
        #endregion

        #region Properties
        public bool IsDisposable
        {
            get { return isDisposable; }
            set { isDisposable = value; }
        }

        /// <summary>
        /// Scale applied to the sky model.
        /// </summary>
        public float Size
        {
            get { return size; }
            set { size = value; }
        }
        #endregion

        public SkyBox(Model model, Effect effect, TextureCube texture, Vector3 position, GameScreen screen)
        {
            this.model = model;
            this.effect = effect;
            this.texture = texture;
            this.position = position;

            boneTransforms = new Matrix[model.Bones.Count];
            // The bone transforms are computed once here, so later changes to the model's bones
            // are not picked up by Draw.
            model.CopyAbsoluteBoneTransformsTo(boneTransforms);
            foreach (ModelMesh mesh in model.Meshes)
            {
                // This changes the Model object that was passed in, not a copy.
                foreach (ModelMeshPart part in mesh.MeshParts)
                    part.Effect = effect;
            }
        }

        /// <summary>
        /// Draws the (opaque) sky centred on Engine.camera, without writing depth or culling.
        /// </summary>
        public void Draw()
        {
            GraphicsDevice device = Engine.GraphicsDevice;
            Camera camera = Engine.camera;
            // The sky is centred on the camera plus the offset: with camera at (0,5,0), position
            // (0,-1,0) and size 100, it is scaled by 100 and moved to (0,4,0).
            Matrix world = Matrix.CreateScale(size) * Matrix.CreateTranslation(camera.Position + position);

            device.BlendState = BlendState.Opaque;
            // Depth is tested but not written, so anything drawn afterwards covers the sky.
            device.DepthStencilState = DepthStencilState.DepthRead;
            // The camera sits inside the model and sees its inward faces, so culling is switched
            // off.
            device.RasterizerState = RasterizerState.CullNone;

            effect.Parameters["View"].SetValue(camera.ViewMatrix);
            effect.Parameters["Projection"].SetValue(camera.ProjectionMatrix);
            effect.Parameters["SkyBoxTexture"].SetValue(texture);
            foreach (ModelMesh mesh in model.Meshes)
            {
                effect.Parameters["World"].SetValue(boneTransforms[mesh.ParentBone.Index] * world);
                mesh.Draw();
            }

            // Depth and culling go back to their usual states, but the blend state is left Opaque.
            device.DepthStencilState = DepthStencilState.Default;
            device.RasterizerState = RasterizerState.CullCounterClockwise;
        }
    }
}
