// Stand-in for SunBurn (Synapse Gaming's lighting renderer): its collision manager and its editor.
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Core;

namespace SynapseGaming.LightingSystem.Collision
{
    /// <summary>
    /// Collision manager added to the scene (does nothing).
    /// </summary>
    public class CollisionManager
    {
        public CollisionManager(GraphicsDeviceManager graphics, SceneInterface sceneInterface) { }
    }

    /// <summary>
    /// Where two objects touch.
    /// </summary>
    public class CollisionPoint
    {
    }
}

namespace SynapseGaming.LightingSystem.Editor
{
    /// <summary>
    /// The in-game scene editor.
    /// </summary>
    public class LightingSystemEditor
    {
    }
}
