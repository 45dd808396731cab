// Stand-in for SunBurn (Synapse Gaming's lighting renderer), namespace SynapseGaming.LightingSystem.Core:
// the scene interface and its managers take what is submitted to them and keep nothing; nothing is rendered.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using SynapseGaming.LightingSystem.Rendering;

namespace SynapseGaming.LightingSystem.Core
{
    #region Enums

    /// <summary>
    /// How an object is shown. Every spelling the game uses; the aliases share a value.
    /// </summary>
    [System.Flags]
    public enum ObjectVisibility
    {
        None = 0,
        Rendered = 1,
        CastShadows = 2,
        RenderedAndCastShadow = Rendered | CastShadows,
        Full = RenderedAndCastShadow,
        RenderFull = RenderedAndCastShadow,
        All = RenderedAndCastShadow,
        Hidden = None,
        Cameras = None,
        OnlyTransparency = 4,
        OnlyReflections = 8,
        OnlyRenderBuffers = 16
    }

    /// <summary>
    /// How a scene object is updated.
    /// </summary>
    public enum UpdateType
    {
        None,
        Automatic
    }

    /// <summary>
    /// Quality of the frame buffers.
    /// </summary>
    public enum DetailPreference
    {
        High,
        Medium,
        Low
    }

    #endregion

    #region Managers

    /// <summary>
    /// Keeps the scene objects submitted to the scene.
    /// </summary>
    public interface IObjectManager
    {
        void Submit(SceneObject obj);
    }

    /// <summary>
    /// Keeps the avatars submitted to the scene.
    /// </summary>
    public interface IAvatarManager
    {
        void Submit(Avatar avatar);
        void Remove(Avatar avatar);
    }

    /// <summary>
    /// Keeps the light rigs submitted to the scene.
    /// </summary>
    public interface ILightManager
    {
        void Submit(Scene scene);
    }

    /// <summary>
    /// Renders the scene (draws nothing here).
    /// </summary>
    public interface IRenderManager
    {
        void Render();
    }

    /// <summary>
    /// Keeps the resources whose ownership was handed to the scene.
    /// </summary>
    public interface IResourceManager
    {
        void AssignOwnership(object resource);
    }

    /// <summary>
    /// The default managers: they take what they are given and keep nothing.
    /// </summary>
    public class SceneManagers : IObjectManager, IAvatarManager, ILightManager, IRenderManager, IResourceManager
    {
        public void Submit(SceneObject obj) { }
        public void Submit(Avatar avatar) { }
        public void Remove(Avatar avatar) { }
        public void Submit(Scene scene) { }
        public void Render() { }
        public void AssignOwnership(object resource) { }
    }

    #endregion

    /// <summary>
    /// The scene: gives access to its managers.
    /// </summary>
    public class SceneInterface
    {
        SceneManagers managers = new SceneManagers();

        public bool ShowStatistics;

        public SceneInterface(GraphicsDeviceManager graphics) { }

        public IObjectManager ObjectManager { get { return managers; } }
        public IAvatarManager AvatarManager { get { return managers; } }
        public ILightManager LightManager { get { return managers; } }
        public IRenderManager RenderManager { get { return managers; } }
        public IResourceManager ResourceManager { get { return managers; } }

        public void CreateDefaultManagers(bool editor) { }
        public void AddManager(object manager) { }
        public void Update(GameTime gameTime) { }
        public void BeginFrameRendering(SceneState state) { }
        public void EndFrameRendering() { }

        public void Unload() { }
    }

    /// <summary>
    /// Per-frame rendering state.
    /// </summary>
    public class SceneState
    {
        public void BeginFrameRendering(Matrix view, Matrix projection, GameTime gameTime, SceneEnvironment environment,
            FrameBuffers frameBuffers, bool renderingToScreen) { }

        public void EndFrameRendering() { }
    }

    /// <summary>
    /// The renderer's frame buffers (none are made here).
    /// </summary>
    public class FrameBuffers
    {
        public FrameBuffers(GraphicsDeviceManager graphics, DetailPreference targetDetail, DetailPreference shadowDetail) { }
    }

    /// <summary>
    /// The lighting system itself.
    /// </summary>
    public class LightingSystemManager
    {
        public LightingSystemManager(GameServiceContainer services, ContentManager content) { }

        public void Unload() { }
    }

    /// <summary>
    /// Rendering preferences.
    /// </summary>
    public class LightingSystemPreferences
    {
    }

    /// <summary>
    /// Fog, bloom and exposure settings of a scene (loaded as content).
    /// </summary>
    public class SceneEnvironment
    {
    }

    /// <summary>
    /// Reads a SceneEnvironment .xnb (no payload).
    /// </summary>
    public class SceneEnvironmentReader : ContentTypeReader<SceneEnvironment>
    {
        protected override SceneEnvironment Read(ContentReader input, SceneEnvironment existingInstance)
        {
            return existingInstance ?? new SceneEnvironment();
        }
    }

    /// <summary>
    /// An object the physics can move.
    /// </summary>
    public interface IMovableObject
    {
    }

    /// <summary>
    /// The on-screen console.
    /// </summary>
    public static class SystemConsole
    {
        public static void AddMessage(string message, float time) { }
    }
}
