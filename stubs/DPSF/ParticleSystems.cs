// Stand-in for DPSF (Dynamic Particle System Framework): the five particle systems the game uses.
// They keep their settings and draw nothing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DPSF
{
    /// <summary>
    /// A 3D position.
    /// </summary>
    public class Position3D
    {
        public Vector3 Position;
    }

    /// <summary>
    /// Where and how particles are emitted.
    /// </summary>
    public class ParticleEmitter
    {
        public Position3D PositionData = new Position3D();
        public int BurstParticles;
        public bool EmitParticlesAutomatically = true;
    }

    /// <summary>
    /// Members shared by the particle systems.
    /// </summary>
    public abstract class ParticleSystemBase
    {
        public ParticleEmitter Emitter = new ParticleEmitter();
        public Vector3 CameraPosition;

        protected ParticleSystemBase(Game game) { }

        public void AutoInitialize(GraphicsDevice graphicsDevice, ContentManager content, SpriteBatch spriteBatch) { }
        public void Update(float elapsedSeconds) { }
        public void Draw() { }
        public void SetWorldViewProjectionMatrices(Matrix world, Matrix view, Matrix projection) { }
    }
}

namespace DPSF.ParticleSystems
{
    public class ExplosionFlashParticleSystem : ParticleSystemBase
    {
        public ExplosionFlashParticleSystem(Game game) : base(game) { }
    }

    public class ExplosionDebrisParticleSystem : ParticleSystemBase
    {
        public ExplosionDebrisParticleSystem(Game game) : base(game) { }
    }

    public class SnowParticleSystem : ParticleSystemBase
    {
        public SnowParticleSystem(Game game) : base(game) { }
    }

    public class SmokeParticleSystem : ParticleSystemBase
    {
        public SmokeParticleSystem(Game game) : base(game) { }
    }

    public class ExplosionParticleSystem : ParticleSystemBase
    {
        public Color ExplosionColor = Color.White;
        public Matrix World = Matrix.Identity;
        public int ExplosionParticleSize = 1;

        public ExplosionParticleSystem(Game game) : base(game) { }

        public void SetupToAutoExplodeEveryInterval(float seconds) { }
    }
}
