// Stand-in for SunBurn (Synapse Gaming's lighting renderer), namespace SynapseGaming.LightingSystem.Rendering:
// scene objects, avatars, light rigs and the SunBurn splash screen; nothing is rendered.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;

namespace SynapseGaming.LightingSystem.Rendering
{
    /// <summary>
    /// A model placed in the scene.
    /// </summary>
    public class SceneObject
    {
        public Matrix World = Matrix.Identity;
        public ObjectVisibility Visibility = ObjectVisibility.RenderedAndCastShadow;
        public UpdateType UpdateType;

        public SceneObject(Model model) { }
    }

    /// <summary>
    /// An Xbox avatar placed in the scene.
    /// </summary>
    public class Avatar
    {
        public AvatarRenderer Renderer { get; private set; }
        public Matrix World = Matrix.Identity;
        public ObjectVisibility Visibility = ObjectVisibility.RenderedAndCastShadow;

        public Avatar(AvatarRenderer renderer, AvatarDescription description)
        {
            Renderer = renderer;
        }

        public void ApplyAnimation(IAvatarAnimation animation) { }
    }

    /// <summary>
    /// A light rig (loaded as content).
    /// </summary>
    public class Scene
    {
    }

    /// <summary>
    /// Reads a Scene .xnb (no payload).
    /// </summary>
    public class SceneReader : ContentTypeReader<Scene>
    {
        protected override Scene Read(ContentReader input, Scene existingInstance)
        {
            return existingInstance ?? new Scene();
        }
    }

    /// <summary>
    /// The HDR post processor.
    /// </summary>
    public class HighDynamicRangePostProcessor
    {
    }

    /// <summary>
    /// SunBurn's splash screen: shows a black screen for a short time, then sets DisplayComplete.
    /// </summary>
    public class SplashScreenGameComponent : DrawableGameComponent
    {
        /// <summary>How long the splash is shown (game time).</summary>
        public static readonly TimeSpan DisplayTime = TimeSpan.FromSeconds(2);

        static bool displayComplete;
        TimeSpan shown;

        public SplashScreenGameComponent(Game game, GraphicsDeviceManager graphics)
            : base(game)
        {
            displayComplete = false;
        }

        /// <summary>True once the splash has been shown long enough.</summary>
        public static bool DisplayComplete { get { return displayComplete; } }

        public override void Update(GameTime gameTime)
        {
            shown += gameTime.ElapsedGameTime;
            if (shown >= DisplayTime)
            {
                displayComplete = true;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (!displayComplete)
            {
                GraphicsDevice.Clear(Color.Black);
            }
        }
    }
}
