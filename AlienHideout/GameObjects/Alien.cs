using System;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Core;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// An animated alien. It enters the scene while aliens are left to shoot in the level, walks towards
    /// the player, throws its fireball once it is within fireBallDistance, and dies when a bullet of the
    /// player hits it (or a grenade blasts it: Player sets its state to Dead).
    /// </summary>
    public class Alien
    {
        #region FIELDS
        public AnimationGO body;
        public SunburnObject FireBall;
        public Player player;
        public AlienState state = AlienState.None;
        public float speed = 0.5f;
        public float fireBallDistance = 40f;

        /// <summary>
        /// False when the alien has to enter the scene anew at a random point (level restart).
        /// </summary>
        public bool createRandomPoint;

        /// <summary>
        /// True once the death of the alien has been counted and its death sound played.
        /// </summary>
        public bool deathSoundDone;

        const float SpawnDistance = 60f;     // nearest an alien enters the scene to the player
        const float FireBallSpeed = 1.2f;
        const float FireBallHitRange = 4f;
        const float DeathTime = 2f;          // seconds a dead alien stays before it leaves
        const int ScoreForKill = 50;

        float facing;
        float attackTime;
        float fireInterval;
        float deadTime;
        bool fireBallActive;
        Vector3 fireBallDirection;
        string animation;
        #endregion

        #region UPDATE
        /// <summary>
        /// Enters, walks, attacks and dies; moves the fireball.
        /// </summary>
        public void Update()
        {
            // The player is taken from SceneEnv on first use. Nothing happens until body, player
            // and current gun all exist, because the gun's position is the target.
            if (player == null)
                player = SceneEnv.player;
            if (body == null || player == null || player.currentGun == null)
                return;

            // createRandomPoint false asks for a fresh start: back to None so Enter picks a new
            // random point, and any fireball still in flight is hidden.
            if (!createRandomPoint)
            {
                createRandomPoint = true;
                state = AlienState.None;
                HideFireBall();
            }

            // attackTime and deadTime count seconds of game time. Walking and fireball steps are
            // per frame and are not scaled by elapsed.
            float elapsed = (float)Engine.GameTime.ElapsedGameTime.TotalSeconds;
            Vector3 target = player.currentGun.body.Position;

            switch (state)
            {
                case AlienState.None:
                    // Only as many aliens walk or attack as SceneEnv.noOfAliensAlive allows: with
                    // 3 alive and 3 already active, this one stays hidden. Dead aliens don't
                    // count, and each Die lowers noOfAliensAlive.
                    if (CountActiveAliens() < SceneEnv.noOfAliensAlive)
                    {
                        Enter(target);
                    }
                    else
                    {
                        body.AnimationSceneObject.Visibility = ObjectVisibility.None;
                    }
                    break;

                case AlienState.Walk:
                case AlienState.Attack:
                    Chase(target, elapsed);
                    CheckPlayerBullets();
                    break;

                case AlienState.Dead:
                    Die(elapsed);
                    break;
            }

            // This runs in every state, so a fireball thrown before death flies on until it hits
            // or goes out of range.
            MoveFireBall(target);
            UpdateWorld();
        }

        /// <summary>
        /// Puts the alien at a random point, away from the player, and makes it walk.
        /// </summary>
        private void Enter(Vector3 target)
        {
            // A random point on the ground in the 400 by 400 square around the origin.
            Vector3 pos = RandomVarClass.GetRandomVector3(new Vector3(-200, 0, -200), new Vector3(200, 0, 200));
            Vector3 away = new Vector3(pos.X - target.X, 0, pos.Z - target.Z);
            // A point too close is pushed out along the same direction, so one 20 units off ends
            // up 60 off. A point almost on the player (length squared under 0.01) goes along +Z,
            // so a zero vector is never normalized.
            if (away.Length() < SpawnDistance)
            {
                away = away.LengthSquared() > 0.01f ? Vector3.Normalize(away) : Vector3.UnitZ;
                pos = target + away * SpawnDistance;
            }
            // The clamp to ±390 comes after the push, so near an edge an alien can still enter
            // closer than SpawnDistance.
            body.position = new Vector3(MathHelper.Clamp(pos.X, -390, 390), 0, MathHelper.Clamp(pos.Z, -390, 390));

            state = AlienState.Walk;
            deathSoundDone = false;
            attackTime = 0;
            // Seconds of standing in range before a throw: 4 plus 4 times GetRandomFloat, drawn
            // anew at each entry.
            fireInterval = 4f + RandomVarClass.GetRandomFloat() * 4f;
            HideFireBall();
            Play("Run");
            body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
        }

        /// <summary>
        /// Walks towards the player; within fireBallDistance stops and throws the fireball now and then.
        /// </summary>
        private void Chase(Vector3 target, float elapsed)
        {
            Vector3 toPlayer = new Vector3(target.X - body.position.X, 0, target.Z - body.position.Z);
            float dist = toPlayer.Length();
            // On top of the player the old facing is kept, so Atan2 never gets a zero vector.
            if (dist > 0.01f)
                facing = (float)Math.Atan2(toPlayer.X, toPlayer.Z);

            if (dist > fireBallDistance)
            {
                state = AlienState.Walk;
                Play("Run");
                // dist is above fireBallDistance here, so the division is safe. Each frame moves
                // speed units, 0.5 by default.
                body.position += toPlayer / dist * speed;
            }
            else
            {
                state = AlienState.Attack;
                Play("Shoot");
                attackTime += elapsed;
                // Only one fireball at a time. attackTime keeps counting while it flies, so the
                // next throw can follow as soon as it is hidden.
                if (!fireBallActive && attackTime >= fireInterval)
                {
                    attackTime = 0;
                    ThrowFireBall(target);
                }
            }
        }

        /// <summary>
        /// Kills the alien when an active bullet of one of the player's guns went through it this frame.
        /// </summary>
        private void CheckPlayerBullets()
        {
            // The hit box is 6 wide and 12 tall, standing on the alien's feet.
            BoundingBox box = new BoundingBox(body.position - new Vector3(3, 0, 3), body.position + new Vector3(3, 12, 3));
            for (int i = 0; i < Player.lstWeapon.Count; i++)
            {
                Gun gun = Player.lstWeapon[i];
                for (int j = 0; j < gun.lstbullet.Count; j++)
                {
                    Bullet bullet = gun.lstbullet[j];
                    if (!bullet.isActive)
                        continue;

                    // the bullet moved bulletSpeed along its ray this frame: test that whole stretch
                    Ray path = new Ray(bullet.body.Position - bullet.bulletRay.Direction * gun.bulletSpeed, bullet.bulletRay.Direction);
                    float? hit = path.Intersects(box);
                    // A hit farther than bulletSpeed plus 1 along the ray lies ahead of the
                    // bullet, not in the stretch it just covered; the 1 is slack.
                    if (hit.HasValue && hit.Value <= gun.bulletSpeed + 1f)
                    {
                        // The bullet goes back to its gun, so it can't kill a second alien.
                        bullet.isActive = false;
                        bullet.sceneObject.Visibility = ObjectVisibility.None;
                        bullet.body.Position = gun.body.Position;

                        SceneEnv.NoofAliensShot++;
                        SceneEnv.Score += ScoreForKill;
                        Player.MoneyLeft += ScoreForKill;
                        SceneEnv.scoreString = ScoreForKill.ToString();
                        SceneEnv.showScore = true;
                        state = AlienState.Dead;
                        // At most one kill per alien per frame.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the death once (death sound, explosion), then leaves the scene after DeathTime.
        /// </summary>
        private void Die(float elapsed)
        {
            // This runs once per death, whether the bullet check or a grenade set Dead. Enter
            // clears deathSoundDone again.
            if (!deathSoundDone)
            {
                deathSoundDone = true;
                deadTime = 0;
                // Kept from going below zero.
                if (SceneEnv.noOfAliensAlive > 0)
                    SceneEnv.noOfAliensAlive--;
                Play("Die");

                SceneEnv.mcExplosionParticleSystem.World = Matrix.CreateTranslation(body.position + new Vector3(0, 5, 0));
                SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Green;
                SceneEnv.mcExplosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);
                Engine.GameSound.SoundName = "explosion_sound_2";
                Engine.GameSound.PlaySound();
            }

            deadTime += elapsed;
            // After DeathTime the alien is back to None, and Update may bring it in again on a
            // later frame if the active count allows.
            if (deadTime >= DeathTime)
            {
                state = AlienState.None;
                body.AnimationSceneObject.Visibility = ObjectVisibility.None;
            }
        }

        /// <summary>
        /// Number of aliens now walking or attacking.
        /// </summary>
        private static int CountActiveAliens()
        {
            int count = 0;
            for (int i = 0; i < SceneEnv.lstAliens.Count; i++)
            {
                if (SceneEnv.lstAliens[i].state == AlienState.Walk || SceneEnv.lstAliens[i].state == AlienState.Attack)
                    count++;
            }
            return count;
        }

        private void Play(string clip)
        {
            // The clip restarts only when it changes, so calling Play every frame doesn't restart
            // it.
            if (animation != clip)
            {
                animation = clip;
                body.PlayAnimation(clip, TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Places the animated model: facing the player.
        /// </summary>
        private void UpdateWorld()
        {
            // Rotation, then scale, then translation: the model turns about its own origin and
            // then moves to body.position.
            body.AnimationSceneObject.World = Matrix.CreateRotationY(facing) * Matrix.CreateScale(body.scale) * Matrix.CreateTranslation(body.position);
        }
        #endregion

        #region FIREBALL
        private void ThrowFireBall(Vector3 target)
        {
            // Without a fireball object the alien stands in range and never throws.
            if (FireBall == null)
                return;
            Vector3 start = body.position + new Vector3(0, 6, 0);
            // Aimed from 6 above the alien towards 4 above the gun's position, the same point
            // MoveFireBall tests for a hit.
            fireBallDirection = Vector3.Normalize(target + new Vector3(0, 4, 0) - start);
            FireBall.body.Position = start;
            FireBall.sceneObject.Visibility = ObjectVisibility.Rendered;
            fireBallActive = true;
        }

        /// <summary>
        /// Moves the fireball; on reaching the player it hurts him.
        /// </summary>
        private void MoveFireBall(Vector3 target)
        {
            if (FireBall == null || !fireBallActive)
                return;

            FireBall.body.Position += fireBallDirection * FireBallSpeed;
            // A hit costs 1 health, never below 0, and ends the fireball.
            if (Vector3.Distance(FireBall.body.Position, target + new Vector3(0, 4, 0)) <= FireBallHitRange)
            {
                Player.Health = Math.Max(0, Player.Health - 1);
                SceneEnv.LeftVibration = 0.3f;
                SceneEnv.RightVibration = 0.3f;
                HideFireBall();
            }
            else if (Vector3.Distance(FireBall.body.Position, body.position) > fireBallDistance * 2)
            {
                HideFireBall();
            }
            FireBall.UpdateWorld();
        }

        private void HideFireBall()
        {
            fireBallActive = false;
            // The null checks let Update call this before any fireball object is set.
            if (FireBall != null && FireBall.sceneObject != null)
                FireBall.sceneObject.Visibility = ObjectVisibility.None;
        }
        #endregion
    }
}
