using System;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Core;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// A crop corporation machine (the "robot" boss). While alive it walks towards the player and fires
    /// its fireballs at him; the player's bullets and grenades bring its Health down, and at 0 it burns,
    /// counts as killed and leaves the scene (SceneEnv may bring it back).
    /// </summary>
    public class CropMachine
    {
        /// <summary>
        /// One fireball of a crop machine.
        /// </summary>
        public struct FireBall
        {
            /// <summary>
            /// FireBall is a struct, so writes through CMFireBalls[i] change the array element,
            /// while writes to a local copy would not. MoveFireBalls copies only the FireBallObject
            /// reference.
            /// </summary>
            public SunburnObject FireBallObject;
            internal Vector3 direction;
            internal bool isActive;
        }

        #region FIELDS
        public AnimationGO body;
        public FireBall[] CMFireBalls;
        public Player player;
        /// <summary>
        /// The player's bullets take 25 off, so four plain hits bring 100 to 0. Missiles and
        /// grenades set it to 0.
        /// </summary>
        public float Health = 100;
        public int Index;
        public bool IsAlive;
        public bool IsBurned;

        const float Speed = 0.15f;
        const float StopDistance = 50f;      // the machine stops this near the player
        const float FireRange = 120f;        // and fires from this near
        const float FireInterval = 2.5f;     // seconds between fireballs
        const float FireBallSpeed = 1.5f;
        const float FireBallHitRange = 5f;
        const float FireBallDamage = 5f;
        const float BurnTime = 3f;           // seconds a killed machine burns before it leaves

        float facing;
        float fireTime;
        float burnTime;
        #endregion

        #region UPDATE
        /// <summary>
        /// Walks, fires, burns; moves the fireballs.
        /// </summary>
        public void Update()
        {
            if (player == null)
                player = SceneEnv.player;
            if (body == null || player == null || player.currentGun == null)
                return;

            float elapsed = (float)Engine.GameTime.ElapsedGameTime.TotalSeconds;
            Vector3 target = player.currentGun.body.Position;

            // Hidden or dead machines do nothing. IsBurned is tested before Health so Kill runs
            // once: it sets IsBurned, and later frames only burn.
            if (IsAlive && body.AnimationSceneObject.Visibility != ObjectVisibility.None)
            {
                if (IsBurned)
                {
                    Burn(elapsed);
                }
                else if (Health <= 0)
                {
                    Kill();
                }
                else
                {
                    Chase(target, elapsed);
                }
                UpDateWorld();
            }

            // Fireballs keep moving after the machine is gone.
            MoveFireBalls(target);
        }

        private void Chase(Vector3 target, float elapsed)
        {
            Vector3 toPlayer = new Vector3(target.X - body.position.X, 0, target.Z - body.position.Z);
            float dist = toPlayer.Length();
            if (dist > 0.01f)
                facing = (float)Math.Atan2(toPlayer.X, toPlayer.Z);
            // The machine walks only while farther than StopDistance; within it, it stands and
            // keeps firing.
            if (dist > StopDistance)
                body.position += toPlayer / dist * Speed;

            // fireTime grows even out of range, so a machine that has waited 2.5 s fires at once
            // on coming within FireRange.
            fireTime += elapsed;
            if (dist < FireRange && fireTime >= FireInterval)
            {
                fireTime = 0;
                Fire(target);
            }
        }

        /// <summary>
        /// Health is gone: the machine explodes and starts burning; it counts as killed.
        /// </summary>
        private void Kill()
        {
            IsBurned = true;
            burnTime = 0;
            // The kill is counted here only, and IsBurned keeps it to once per death.
            SceneEnv.totalCCMSKilled++;

            SceneEnv.mcExplosionParticleSystem.World = Matrix.CreateTranslation(body.position + new Vector3(0, 5, 0));
            SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Red;
            SceneEnv.mcExplosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);
            Engine.GameSound.SoundName = "explosion_sound_2";
            Engine.GameSound.PlaySound();
            SceneEnv.LeftVibration = 0.5f;
            SceneEnv.RightVibration = 0.5f;
        }

        /// <summary>
        /// Smokes and sinks while burning, then leaves the scene.
        /// </summary>
        private void Burn(float elapsed)
        {
            burnTime += elapsed;
            // Sinks 0.03 units a frame, not scaled by elapsed.
            body.position -= new Vector3(0, 0.03f, 0);
            // SmokeParticleSystem is shared with the player's bullets; its emitter ends the frame
            // wherever it was set last.
            SceneEnv.SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
            SceneEnv.SmokeParticleSystem.Emitter.PositionData.Position = body.position + new Vector3(0, 8, 0);

            if (burnTime >= BurnTime)
            {
                body.AnimationSceneObject.Visibility = ObjectVisibility.None;
                // With IsAlive false Update leaves the body alone. Being hidden also keeps
                // ChkcollwithCCMS from hitting it.
                IsAlive = false;
            }
        }

        /// <summary>
        /// Places the animated model: facing the player.
        /// </summary>
        public void UpDateWorld()
        {
            if (body != null)
                body.AnimationSceneObject.World = Matrix.CreateRotationY(facing) * Matrix.CreateScale(body.scale) * Matrix.CreateTranslation(body.position);
        }
        #endregion

        #region FIREBALLS
        private void Fire(Vector3 target)
        {
            if (CMFireBalls == null)
                return;
            for (int i = 0; i < CMFireBalls.Length; i++)
            {
                // The first idle ball is thrown. With all of them in flight no shot is made,
                // though fireTime was already reset.
                if (!CMFireBalls[i].isActive && CMFireBalls[i].FireBallObject != null)
                {
                    Vector3 start = body.position + new Vector3(0, 8, 0);
                    // Aimed from 8 above the machine at 4 above the gun, the point MoveFireBalls
                    // tests for a hit.
                    CMFireBalls[i].direction = Vector3.Normalize(target + new Vector3(0, 4, 0) - start);
                    CMFireBalls[i].FireBallObject.body.Position = start;
                    CMFireBalls[i].FireBallObject.sceneObject.Visibility = ObjectVisibility.Rendered;
                    CMFireBalls[i].isActive = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the fireballs; one that reaches the player hurts him.
        /// </summary>
        private void MoveFireBalls(Vector3 target)
        {
            if (CMFireBalls == null)
                return;
            for (int i = 0; i < CMFireBalls.Length; i++)
            {
                if (!CMFireBalls[i].isActive)
                    continue;

                SunburnObject ball = CMFireBalls[i].FireBallObject;
                ball.body.Position += CMFireBalls[i].direction * FireBallSpeed;
                bool done = false;
                // A hit costs FireBallDamage (5), never below 0.
                if (Vector3.Distance(ball.body.Position, target + new Vector3(0, 4, 0)) <= FireBallHitRange)
                {
                    Player.Health = Math.Max(0, Player.Health - FireBallDamage);
                    SceneEnv.LeftVibration = 0.5f;
                    SceneEnv.RightVibration = 0.5f;
                    done = true;
                }
                else if (Vector3.Distance(ball.body.Position, body.position) > FireRange * 1.5f)
                {
                    done = true;
                }
                if (done)
                {
                    CMFireBalls[i].isActive = false;
                    ball.sceneObject.Visibility = ObjectVisibility.None;
                }
                ball.UpdateWorld();
            }
        }
        #endregion
    }
}
