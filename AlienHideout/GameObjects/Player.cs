/*
 * Runs the player's side of each frame. UpDate calls HandleInput first, which reads gamepad and
 * keyboard input, moves and turns the current gun's body, throws and detonates grenades, fires
 * pooled bullets, moves them, respawns UFOs and plays the crash of shot-down ones. HandleInput
 * then copies the gun position into Position. UpDate goes on to the grenade-box pickup, the
 * per-level objective checks, the particle updates, the avatar world matrix and the health bar,
 * all against that fresh position. Most shared state lives in the static SceneEnv and Engine
 * classes, and the current gun's body stands in for the player's own collision volume and
 * location.
 */
using System;
using System.Linq;
using SynapseGaming.LightingSystem.Rendering;
using System.Collections.Generic;
using DPSF;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core; 
using SynapseGaming.LightingSystem.Editor; 
using SynapseGaming.LightingSystem.Collision;

using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// A Player class, for you players out there...
    /// </summary>
    public class Player
    {
        #region attribue Section

        /// <summary>
        /// Static, so every Player shares one grenade pool. ThrowGrenade launches the first entry
        /// in the Ideal state and moves it through Moving to None.
        /// </summary>
        public static List<Grenade> lstgrenade = new List<Grenade>();
        /// <summary>
        /// Fire reads this camera's LookAt to aim bullets and hands its Position to the particle
        /// systems. UpDateCamera writes to Engine.camera instead, so aiming follows the view only
        /// if both refer to the same camera.
        /// </summary>
        public Camera camera;                   //Scene Camera

        /// <summary>
        /// X is pitch and Y is yaw, in radians. HandleInput clamps the pitch, wraps both values and
        /// writes them into the current gun's EulerRotation each frame. UpdatePlayerAvatarWorld
        /// uses only the yaw.
        /// </summary>
        public Vector3 rotation = new Vector3(); //Player Rotation
        public List<BulletModel> lstbulletmodel = new List<BulletModel>();
        /// <summary>
        /// The laser beam model. FireONLaserBullets shows it and places it ahead of the gun while
        /// isActiveforLaser is set, and hides it otherwise.
        /// </summary>
        public LaserBulletmodel lasermodel = new LaserBulletmodel();
        public double lastBulletTime = 0;       //Last bullet fire time
        public CheckTime ChktimeforMachineGun = new CheckTime();
        public CheckTime Chkbulletmoving = new CheckTime();
        public CheckTime Chkreload = new CheckTime();
        public CheckTime ChkreloadforUGI = new CheckTime();
        public CheckTime ChkbulletmovingforUGI = new CheckTime();
        public CheckTime ChkForLaserBulletLife = new CheckTime();
        /// <summary>
        /// These two timers alternate. When ChkForGrenadeLaunch reports 5 it sets IsItOKtoGrenade
        /// and clears the other timer's start flag. When ChkForGrenadeTimeReset then reports 5 it
        /// clears IsItOKtoGrenade and clears the launch timer's flag.
        /// </summary>
        public CheckTime ChkForGrenadeLaunch = new CheckTime();
        public CheckTime ChkForGrenadeTimeReset = new CheckTime();
        public bool IsItOKtoGrenade = false;
        /// <summary>
        /// Each gun owns its own bullet pool in lstbullet. MoveBullet walks all five pools every
        /// frame, whichever gun is current, so bullets in flight keep moving after a weapon switch.
        /// </summary>
        public Gun pistol;
        public Gun UGI;
        public Gun machineGun;
        /// <summary>
        /// The gun being used. Its body position is the player's position, and its bounding box
        /// serves as the player's collision box. Damage code compares guns by reference, for
        /// example against missileLauncher.
        /// </summary>
        public Gun currentGun;
        public Gun missileLauncher;
        public Gun laserGun;
        /// <summary>
        /// Follows the gun's position and rotation. UpDate hides it every frame, and gunsAim copies
        /// its pose.
        /// </summary>
        public SunburnObject missleLancherAim;
        public SunburnObject gunsAim;
        /// <summary>
        /// Copied from currentGun.body.Position at the end of HandleInput. The grenade-box pickup
        /// distance and the avatar world matrix both read it later in the same UpDate.
        /// </summary>
        internal Vector3 Position = Vector3.Zero; //Player Posiiton
        private float rotationSpeed;            //Player Rotation speed
        /// <summary>
        /// selectedWeapon below indexes lstAvailableWeapons when the d-pad cycles weapons. The list
        /// must hold at least one gun before the d-pad is used, or the indexing fails.
        /// </summary>
        public static int selectedGunItem = 0;  //Current Selected Gun
        public static List<Gun> lstMachineItem = new List<Gun>();
        public static List<Gun> lstWeapon = new List<Gun>();
        /// <summary>
        /// Money earned: 50 per alien killed by a grenade, 500 per UFO crash and 1000 per stealth
        /// UFO crash.
        /// </summary>
        public static int MoneyLeft = 0;
        public static int selectedWeapon = 0;
        public static List<Gun> lstAvailableWeapons = new List<Gun>();
        public SceneEnv sceneEnv;
        /// <summary>
        /// HandleInput sets this on the grenade button, and ThrowGrenade clears it in the same
        /// frame when it consumes it.
        /// </summary>
        private bool isGranadeFired = false;       //Check is grenade fired
        /// <summary>
        /// Scratch values that Fire rebuilds for every bullet. bulletRot turns the local +X axis
        /// into the muzzle direction used for the spawn offsets.
        /// </summary>
        public Vector3 eulerRot;
        public Matrix bulletRot;
        public bool IsBombPlanted = false;
        public Vector3 nonAdjustCameraLookAt = new Vector3();
        public Matrix nonAdjectRotation = new Matrix();
        /// <summary>
        /// rotOffset is subtracted from the gun's Euler angles before UpDateCamera builds its
        /// rotation matrix. At zero it leaves the camera aligned with the gun.
        /// </summary>
        public bool adjustmentHappened = false;
        private Matrix Rotation;                //Generic Matrix rotation
        private Vector3 translation;            //Generic Vector3 translation matrix
        private Vector3 cameraPos = Vector3.Zero;               //Camera Position
        private Vector3 rotOffset = new Vector3(0, 0, 0);//Offset for Player Model
        public Vector3 bulletrotOffset = new Vector3(0, 0, 0);//Offset for Player Model
        /// <summary>
        /// Set by HandleInput for each camera mode: (0,0,-30) in first person and (0,5,0) in third
        /// person. Rotated by the gun's rotation, it gives the look-at point relative to the gun.
        /// </summary>
        public Vector3 camLookOffset = new Vector3(0, 0, 0);    //Offset for Camera LookAt
        /// <summary>
        /// Set by HandleInput for each camera mode: (0,1,1.5) in first person and (0,15,35) in
        /// third person. It stays zero until the X button or a d-pad direction is first pressed.
        /// </summary>
        public Vector3 camOffset = new Vector3(0, 0, 0);        //Offset for Camera Position
        private Vector3 heading = Vector3.Zero;                 //heading for player

        public Texture2D healthTex;             //Health Texture
        public Texture2D healthBak;             //Health Background Texture
        public Rectangle healthRect;            //Health Texture Rectangle
        public Rectangle healthBakRect;         //Health Background Texture Rectangle
        /// <summary>
        /// Top-left anchor for the health bar. UpdateHealth adds its offsets to this point each
        /// frame.
        /// </summary>
        public Vector2 HealthPosition = new Vector2(150, 600);  //Position of Health 

        private int grenadeCount = 0;

        /// <summary>
        /// Scratch box that CheckCollisionObjectives fills with the current level's objective
        /// bounds.
        /// </summary>
        BoundingBox objBB = new BoundingBox();
        /// <summary>
        /// Static, so all Player instances share one health value. Each constructor call resets it
        /// to 100.
        /// </summary>
        static public float Health = 0f;
            
        private int checkCounter = 0;
        public int counterForUFOs = 0;
        public int howManyUFOsCreated = 0;
        
        /// <summary>
        /// Set to whichever UFO the last bullet hit, so the damage and burn code below can work on
        /// it.
        /// </summary>
        private UFO currentUFo = null;
        /// <summary>
        /// Flips on every UFO hit, across all UFOs and guns, so the explosion effect starts only on
        /// every second hit.
        /// </summary>
        private bool makeCollision = false;
        private CropMachine currentCM = null;
        private Vector3 currentPos = Vector3.Zero;
        /// <summary>
        /// Scratch distance from a gun to one of its bullets. MoveBullet compares it with that
        /// gun's range.
        /// </summary>
        private float dist = 0;
       /// <summary>
       /// Flight state for grenades. deltaD scales the fall speed, heighD is the climb per frame,
       /// heightReached marks the top of the arc, and grenadeCounter allows only one launch per
       /// button press.
       /// </summary>
       public BulletModelState bulletstate;
       private Matrix LaserRot;
       private Vector3 tempVec3Pos;
        public static float distance;
        public bool killAliens = false;
        public int grenadeCounter = 0;
        public float deltaD = 0;
        public float heighD = 0;
        public bool heightReached = false;
        private Vector3 TempPos = new Vector3();
        private bool IsBlast = false;
        private Vector3 camRot = Vector3.Zero;
        private Vector3 tempCameraRot = Vector3.Zero;
        /// <summary>
        /// Camera position before the floor clamp. UpDateCamera writes it and Fire aims from it, so
        /// bullets follow the unclamped line of sight.
        /// </summary>
        private Vector3 adjustedCameraPos;
        #endregion

        public List<string> lstAnimation = new List<string> { "Idle", "Skining", "Die", "Run", "Shoot", "Defeat", "Hopping" };
        private int index = 0;
        public bool isMoving;
        public bool isMovingFast;
        /// <summary>
        /// Subtracting -0.5 from the pitch adds 0.5 radians. This tilts the missile-launcher camera
        /// rig further than the normal one.
        /// </summary>
        private Vector3 missilerotOffset = new Vector3(-0.5f, 0, 0);
        private Vector3 originalRotationVec;
        /// <summary>
        /// Holds the weapon picked by the d-pad before it replaces currentGun.
        /// </summary>
        public Gun gun;
        public Gun gun1;
        /// <summary>
        /// Movement scale applied to the left stick. HandleInput sets it to 0.6 whenever the stick
        /// is off center.
        /// </summary>
        private float delta;
        private float revDelta;
        private float tempX;
        private float tempZ;
        private float incrX;
        private float incrZ;
        private float prevTempX;
        private float prevTempZ;
        /// <summary>
        /// Toggled by the X button. It picks first-person offsets and hides the avatar, and it also
        /// lifts the camera 5 units in UpDateCamera.
        /// </summary>
        public bool fpsCamOn;
        /// <summary>
        /// tempPosition is the candidate move for this frame. calcTempPosition keeps the pre-move
        /// position so a move into the mini base can be undone.
        /// </summary>
        private Vector3 tempPosition;
        private Vector3 calcTempPosition;

        /// <summary>
        /// Constructor for Player Class. 
        /// Initializes Color, size, Bounding Rectangle for Player health bar.  
        /// </summary>
        /// <param name="screen"></param>
        public Player(GameScreen screen)
        {               
                     
            healthRect.Height = 20;
            healthBakRect.Height = 30;
            healthBakRect.Width = 100;
            // Util.DrawRectangle supplies a texture in the given color. The bar is drawn by
            // stretching it over the health rectangle.
            healthTex = Util.DrawRectangle(Color.LightGreen);
            healthBak = Util.DrawRectangle(Color.White);
            // This replaces both whole rectangles with (500,125,150,20), so the heights and width
            // set just above do not carry through. UpdateHealth moves and resizes both rectangles
            // on every UpDate.
            healthRect = healthBakRect = new Rectangle(500, 125, 150, 20);
            // Health is static, so creating a player restores the shared value to 100.
            Health = 100;
        }

        /// <summary>
        /// Update method for Player. Handles input from keyboard and gamepad. Handles fire in Pistol and control rotation and increment,
        /// decrement rotation and forward, backward movement of player.
        /// </summary>
        public void UpDate()
        {           
            // HandleInput goes first because it moves the gun and refreshes Position. The pickup
            // and objective checks that follow then test this frame's location.
            HandleInput();
            PlaceGrenadeBox();
            RemoveGrenadeBox();
            CheckPlayerGrenadeBoxCollision();
            CheckCollisionObjectives();

            // The flash and debris systems advance by real elapsed seconds. Bullet motion in
            // MoveBullet is per frame instead.
            SceneEnv.FlashParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
            SceneEnv.DebrisParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
            // Forces the gun body back to ground height every frame, keeping X and Z.
            currentGun.body.Position = new Vector3(currentGun.body.Position.X, 0, currentGun.body.Position.Z);

            missleLancherAim.sceneObject.Visibility = ObjectVisibility.None;

            // gunsAim takes the same pose as missleLancherAim before its world matrix is rebuilt.
            gunsAim.body.Position = missleLancherAim.body.Position;
            gunsAim.body.EulerRotation = missleLancherAim.body.EulerRotation;
            gunsAim.UpdateWorld();

            if(fpsCamOn)
            {
                gunsAim.sceneObject.Visibility = ObjectVisibility.None;
            }
            else gunsAim.sceneObject.Visibility = ObjectVisibility.None;

            // With HealthPosition (150,600), UpdateHealth(0,30,150) puts the bar at X 150, Y 630
            // and makes the background 150 wide.
            UpdatePlayerAvatarWorld();
            UpdateHealth(0, 30, 150);
        }

        /// <summary>
        /// Collects the current level's objective when the current gun's box overlaps it. Levels 3
        /// and 9 use scientist1, levels 7 and 11 use scientist2, and levels 5, 8, 10 and 12 use the
        /// medical equipment. Any other level number matches no case and does nothing.
        /// </summary>
        private void CheckCollisionObjectives()
        {
            switch (SceneEnv.currentLevel)
            {
                case 1:
                    break;
                
                case 2:
                    break;

                case 3:
                    // Hiding the object does not move its box. The flag is therefore set again on
                    // every frame the gun stays inside it, and the sound guard below keeps the
                    // alert from restarting.
                    objBB = SceneEnv.scientist1.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.Scientist1_Rescued = true;
                        SceneEnv.scientist1.sceneObject.Visibility = ObjectVisibility.None;
                        // Engine.GameSound holds one current sound name for the whole game. The
                        // alert plays only if another sound has been set since it last played.
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;

                case 4:
                    break;

                case 5:
                    // Same pickup pattern as the rescue case above. It sets AMEcollected and hides
                    // the medical equipment.
                    objBB = SceneEnv.medicalEquipment.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.AMEcollected = true;
                        SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;
                
                case 6:
                    break;
                
                case 7:
                    objBB = SceneEnv.scientist2.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.Scientist2_Rescued = true;
                        SceneEnv.scientist2.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;

                case 8:
                    objBB = SceneEnv.medicalEquipment.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.AMEcollected = true;
                        SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;

                case 9:
                    objBB = SceneEnv.scientist1.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.Scientist1_Rescued = true;
                        SceneEnv.scientist1.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;

                case 10:
                    objBB = SceneEnv.medicalEquipment.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.AMEcollected = true;
                        SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;
                case 11:
                    objBB = SceneEnv.scientist2.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.Scientist2_Rescued = true;
                        SceneEnv.scientist2.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;

                case 12:
                    objBB = SceneEnv.medicalEquipment.body.BoundingBox;
                    if (ChkcollwidObjects(objBB))
                    {
                        SceneEnv.AMEcollected = true;
                        SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;
                        if (Engine.GameSound.SoundName != "alert_sound_2")
                        {
                            Engine.GameSound.SoundName = "alert_sound_2";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Update world matrix of Player Model and End of weapon(Current Gun) 
        /// </summary>
        internal void UpdatePlayerAvatarWorld()
        {
            // The gun's world matrix is rebuilt first, so the avatar and the gun reflect the same
            // frame's pose.
            if (currentGun != null)
            {
                currentGun.UpdateWorld();
            }

            if (SceneEnv.avatarObject != null)
            {
                // Only the yaw turns the avatar, because the X and Z rotations are zero, so pitch
                // never tilts the model. The uniform scale of 4 is applied before the translation
                // to Position, so it does not stretch the offset.
                SceneEnv.avatarObject.World = Matrix.CreateRotationY(rotation.Y) *
                                         Matrix.CreateRotationX(0) *
                                         Matrix.CreateRotationZ(0) *
                                         Matrix.CreateScale(4f) *
                                                 Matrix.CreateTranslation(Position);
                                      
            }
        }

        /// <summary>
        /// Update Player Health with given width, height and thickness of health bar.  
        /// </summary>
        /// <param name="widthOffset"></param>
        /// <param name="heightOffset"></param>
        /// <param name="thickness"></param>
        public void UpdateHealth(int widthOffset, int heightOffset, int thickness)
        {
            // The bar width is 1.3 pixels per health point. For example, Health 100 gives 130 and
            // Health 50 gives 65. The background width comes from thickness, so at full health the
            // green bar stays 20 pixels short of a 150-wide background.
            healthRect.Width = (int)(Health * 1.3f);
            healthRect.X = (int)HealthPosition.X;
            // widthOffset shifts only the background left of the bar, and heightOffset moves both
            // down by the same amount.
            healthBakRect.X = (int)HealthPosition.X - widthOffset;
            healthRect.Y = (int)HealthPosition.Y + heightOffset;
            healthBakRect.Y = (int)HealthPosition.Y + heightOffset;
            healthBakRect.Width = thickness;
        }

        /// <summary>
        /// Draw the Player Health bar.  
        /// </summary>
        public void DrawHealth()
        {
            // SpriteBatch.Draw has to be called between Begin and End, which this method leaves to
            // its caller.
            Engine.SpriteBatch.Draw(healthTex, healthRect, Color.White);
            // The border texture is drawn at 30 percent scale, 50 pixels left of and 8 pixels
            // above the background rectangle, at layer depth 1.
            Engine.SpriteBatch.Draw(SceneEnv.healthBorderTex, new Vector2(healthBakRect.X - 50, healthBakRect.Y - 8), null,Color.Gray, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Special Code to handle fire and reload in different weapons 
        /// </summary>

        private void Fire()
        {
            // isfired is set by HandleInput from the trigger. Each call launches at most one
            // bullet, once the gun's timer allows another shot after fireInterVal.
            if (currentGun.isfired)
            {
                // Controller vibration is requested while the trigger is held and set back to 0
                // once a bullet actually leaves the pool.
                SceneEnv.LeftVibration = 0.1f;
                SceneEnv.RightVibration = 0.1f;
                if (currentGun.timer.CheckTimeCounter(currentGun.fireInterVal))
                {
                    // Scans the pool for the first inactive bullet. The break after a launch keeps
                    // it to one bullet per interval, and if every bullet is in flight nothing is
                    // fired.
                    for (int i = 0; i < currentGun.lstbullet.Count; i++)
                    {
                         // The pistol fires with any ammo count. Other guns need totalbullets
                         // above zero, otherwise the empty beep plays.
                         if (currentGun.totalbullets > 0 || currentGun.Name == "Pistol")
                        {

                            if (!currentGun.lstbullet[i].isActive)
                            {
                                SceneEnv.LeftVibration = 0f;
                                SceneEnv.RightVibration = 0f;
                                currentGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.Rendered;
                                currentPos = currentGun.body.Position ;
                               
                                // Adds 90 degrees of yaw before the matrix is built. The
                                // transformed local +X axis then gives the offsets used to place
                                // the bullet ahead of the gun.
                                eulerRot = currentGun.body.EulerRotation + new Vector3(MathHelper.ToRadians(0), MathHelper.ToRadians(90) , MathHelper.ToRadians(0));
                                bulletRot = MathUtil.Vector3ToMatrix(eulerRot - bulletrotOffset);
                                eulerRot = -new Vector3(Util.WrapAngle(eulerRot.X), Util.WrapAngle(eulerRot.Y), Util.WrapAngle(eulerRot.Z));
                                // The bullet's rotation is assigned twice, here and again below.
                                // The later copy of the gun's own rotation is the one that stays.
                                currentGun.lstbullet[i].body.EulerRotation = eulerRot;
                                heading = Vector3.Transform(new Vector3(1, 0, 0), bulletRot);
                                currentGun.lstbullet[i].body.Position = currentPos;
                                currentGun.lstbullet[i].body.EulerRotation = currentGun.body.EulerRotation;

                                // The bullet flies from the unclamped camera position toward a
                                // point 5 units above the look-at point, so shots follow the view
                                // rather than the gun's facing.
                                currentGun.lstbullet[i].bulletRay.Direction = Vector3.Normalize((((camera.LookAt + new Vector3(0, 5, 0)) - adjustedCameraPos)));
                                // Both the ray origin and the body start 4 units up and 10 units
                                // along the muzzle axis. For example, with the gun at the origin
                                // and the axis at (1,0,0), the bullet starts at (10,4,0).
                                currentGun.lstbullet[i].bulletRay.Position = currentGun.body.Position + new Vector3(0, 4, 0) + Vector3.Transform(new Vector3(1, 0, 0), bulletRot) * 10;
                                currentGun.lstbullet[i].body.Position = currentGun.body.Position + new Vector3(0, 4, 0) + Vector3.Transform(new Vector3(1, 0, 0), bulletRot) * 10;


                                currentGun.lstbullet[i].isActive = true;
                                // The count is only decremented while above zero, so the pistol
                                // can keep firing at 0 without going negative.
                                if (currentGun.totalbullets > 0)
                                    currentGun.totalbullets--;
                                // This is tested after the decrement. When a non-pistol gun fires
                                // its last round (1 becomes 0), the bullet still launches but
                                // without sound or muzzle flash.
                                if (currentGun.totalbullets > 0 || currentGun.Name == "Pistol")
                                {
                                    Engine.GameSound.SoundName = currentGun.soundName;
                                    Engine.GameSound.PlaySound();
                                    SceneEnv.FlashParticleSystem.CameraPosition = camera.Position;
                                    SceneEnv.FlashParticleSystem.Emitter.BurstParticles = 1;
                                      // The flash bursts one particle, 4 units up and 5 units
                                      // along the muzzle axis, halfway to the bullet's spawn
                                      // point.
                                      SceneEnv.FlashParticleSystem.Emitter.PositionData.Position = currentGun.body.Position + new Vector3(0, 4, 0) + Vector3.Transform(new Vector3(1, 0, 0), bulletRot) * 5;
                                }
                                break;
                            }
                        }
                         else
                         {
                             Engine.GameSound.SoundName = "beep_sound_1";
                             Engine.GameSound.PlaySound();
                         }
                    }
                }
            }
                // Semi-automatic guns clear isfired after every call, so each press gives at most
                // one shot. Automatic guns keep it until HandleInput sees the trigger released.
                if (!currentGun.isAutomatic)
                {
                    currentGun.isfired = false;
                }
        }

        /// <summary>
        /// Moves bullets forward and Rotates accordingly from exact position of Guns 
        /// once the fire button has been pressed by the user  
        /// </summary>
        private void MoveBullet()
        {
            #region Pisol Bullets
            // Each active bullet moves by Direction times its gun's bulletSpeed once per frame,
            // with no time scaling. It is retired once it is as far from its gun as that gun's
            // range: pistol 100, UGI 140, machine gun 180, laser 220, missile launcher 300. The
            // distance is measured from the gun's current position, so moving the player changes
            // it.
            for (int i = 0; i < pistol.lstbullet.Count; i++)
            {

                if (pistol.lstbullet[i].isActive)
                {
                    pistol.lstbullet[i].body.Position += pistol.lstbullet[i].bulletRay.Direction * pistol.bulletSpeed;
                    dist = Vector3.Distance(pistol.body.Position, pistol.lstbullet[i].body.Position);
                    // The single smoke emitter is moved to each active bullet in turn, so in a
                    // frame it ends at the last bullet processed.
                    SceneEnv.SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
                    SceneEnv.SmokeParticleSystem.Emitter.PositionData.Position = pistol.lstbullet[i].body.Position ;
                    SceneEnv.SmokeParticleSystem.CameraPosition = camera.Position;

                    if (dist >= 100)
                    {
                        pistol.lstbullet[i].isActive = false;
                        pistol.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        pistol.lstbullet[i].body.Position = pistol.body.Position;
                    }
                    pistol.lstbullet[i].UpdateWorld();

                    // A hit damages the target inside the check and then sends the bullet back to
                    // the pool, hidden and parked on its gun.
                    if (ChkcollwithUFO(pistol.lstbullet[i].body.BoundingBox, pistol))
                    {
                        pistol.lstbullet[i].isActive = false;
                        pistol.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        pistol.lstbullet[i].body.Position = pistol.body.Position;
                    }
                    if (ChkcollwithCCMS(pistol.lstbullet[i].body.BoundingBox, pistol))
                    {
                        pistol.lstbullet[i].isActive = false;
                        pistol.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        pistol.lstbullet[i].body.Position = pistol.body.Position;
                    }
                }
                else
                {
                    // Inactive bullets stay hidden at the gun, so the next Fire starts from an
                    // up-to-date spot.
                    pistol.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    pistol.lstbullet[i].body.Position = pistol.body.Position;
                }
            }
            #endregion Pistol Bullets

            #region UGI
            for (int i = 0; i < UGI.lstbullet.Count; i++)
            {

                if (UGI.lstbullet[i].isActive)
                {
                    UGI.lstbullet[i].body.Position += UGI.lstbullet[i].bulletRay.Direction * UGI.bulletSpeed;
                    dist = Vector3.Distance(UGI.body.Position,UGI.lstbullet[i].body.Position);

                    SceneEnv.SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
                    SceneEnv.SmokeParticleSystem.Emitter.PositionData.Position = UGI.lstbullet[i].body.Position;
                    SceneEnv.SmokeParticleSystem.CameraPosition = camera.Position;

                    // The UGI range is 140 units from the gun, measured from where the gun is now.
                    if (dist >= 140)
                    {
                        UGI.lstbullet[i].isActive = false;
                        UGI.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        UGI.lstbullet[i].body.Position = UGI.body.Position;
                    }
                    UGI.lstbullet[i].UpdateWorld();

                    if (ChkcollwithUFO(UGI.lstbullet[i].body.BoundingBox, UGI))
                    {
                        UGI.lstbullet[i].isActive = false;
                        UGI.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        UGI.lstbullet[i].body.Position = UGI.body.Position;
                    }
                    if (ChkcollwithCCMS(UGI.lstbullet[i].body.BoundingBox, UGI))
                    {
                        UGI.lstbullet[i].isActive = false;
                        UGI.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        UGI.lstbullet[i].body.Position = UGI.body.Position;
                    }
                }
                else
                {
                    UGI.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    UGI.lstbullet[i].body.Position = UGI.body.Position;
                }
            }
            #endregion UGI

            #region machinegun
            for (int i = 0; i < machineGun.lstbullet.Count; i++)
            {

                if (machineGun.lstbullet[i].isActive)
                {
                    machineGun.lstbullet[i].body.Position += machineGun.lstbullet[i].bulletRay.Direction * machineGun.bulletSpeed;
                    dist = Vector3.Distance(machineGun.body.Position, machineGun.lstbullet[i].body.Position);

                    SceneEnv.SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
                    SceneEnv.SmokeParticleSystem.Emitter.PositionData.Position = machineGun.lstbullet[i].body.Position;
                    SceneEnv.SmokeParticleSystem.CameraPosition = camera.Position;

                    // The machine gun range is 180 units.
                    if (dist >= 180)
                    {
                        machineGun.lstbullet[i].isActive = false;
                        machineGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        machineGun.lstbullet[i].body.Position = machineGun.body.Position;
                    }
                    machineGun.lstbullet[i].UpdateWorld();

                    if (ChkcollwithUFO(machineGun.lstbullet[i].body.BoundingBox, machineGun))
                    {
                        machineGun.lstbullet[i].isActive = false;
                        machineGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        machineGun.lstbullet[i].body.Position = machineGun.body.Position;
                    }
                    if (ChkcollwithCCMS(machineGun.lstbullet[i].body.BoundingBox, machineGun))
                    {
                        machineGun.lstbullet[i].isActive = false;
                        machineGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        machineGun.lstbullet[i].body.Position = machineGun.body.Position;
                    }
                }
                else
                {
                    machineGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    machineGun.lstbullet[i].body.Position = machineGun.body.Position;
                }
            }
            #endregion machinegun

            #region laser
            for (int i = 0; i < laserGun.lstbullet.Count; i++)
            {

                if (laserGun.lstbullet[i].isActive)
                {
                    laserGun.lstbullet[i].body.Position += laserGun.lstbullet[i].bulletRay.Direction * laserGun.bulletSpeed;
                    dist = Vector3.Distance(laserGun.body.Position, laserGun.lstbullet[i].body.Position);

                    SceneEnv.SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
                    SceneEnv.SmokeParticleSystem.Emitter.PositionData.Position = laserGun.lstbullet[i].body.Position;
                    SceneEnv.SmokeParticleSystem.CameraPosition = camera.Position;

                    // The laser gun range is 220 units.
                    if (dist >= 220)
                    {
                        laserGun.lstbullet[i].isActive = false;
                        laserGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        laserGun.lstbullet[i].body.Position = laserGun.body.Position;
                    }
                    laserGun.lstbullet[i].UpdateWorld();

                    if (ChkcollwithUFO(laserGun.lstbullet[i].body.BoundingBox, laserGun))
                    {
                        laserGun.lstbullet[i].isActive = false;
                        laserGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        laserGun.lstbullet[i].body.Position = laserGun.body.Position;
                    }
                    if (ChkcollwithCCMS(laserGun.lstbullet[i].body.BoundingBox, laserGun))
                    {
                        laserGun.lstbullet[i].isActive = false;
                        laserGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        laserGun.lstbullet[i].body.Position = laserGun.body.Position;
                    }
                }
                else
                {
                    laserGun.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    laserGun.lstbullet[i].body.Position = laserGun.body.Position;
                }
            }
            #endregion laser

            #region missileLauncher
            for (int i = 0; i < missileLauncher.lstbullet.Count; i++)
            {
                
                if (missileLauncher.lstbullet[i].isActive)
                {
                    missileLauncher.lstbullet[i].body.Position += missileLauncher.lstbullet[i].bulletRay.Direction * missileLauncher.bulletSpeed;
                    dist = Vector3.Distance(missileLauncher.body.Position, missileLauncher.lstbullet[i].body.Position);
                    SceneEnv.SmokeParticleSystem.Emitter.EmitParticlesAutomatically = true;
                    // Missile smoke bursts 50 particles, while the other guns use the emitter's
                    // automatic emission alone.
                    SceneEnv.SmokeParticleSystem.Emitter.BurstParticles = 50;
                    SceneEnv.SmokeParticleSystem.Emitter.PositionData.Position = missileLauncher.lstbullet[i].body.Position;
                    SceneEnv.SmokeParticleSystem.CameraPosition = camera.Position;

                    
                    if (dist >= 300)
                    {
                        missileLauncher.lstbullet[i].isActive = false;
                        missileLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        missileLauncher.lstbullet[i].body.Position = missileLauncher.body.Position;
                    }
                    if (ChkcollwithUFO(missileLauncher.lstbullet[i].body.BoundingBox, missileLauncher))
                    {
                        missileLauncher.lstbullet[i].isActive = false;
                        missileLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        missileLauncher.lstbullet[i].body.Position = missileLauncher.body.Position;
                    }
                    if (ChkcollwithCCMS(missileLauncher.lstbullet[i].body.BoundingBox, missileLauncher))
                    {
                        missileLauncher.lstbullet[i].isActive = false;
                        missileLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        missileLauncher.lstbullet[i].body.Position = missileLauncher.body.Position;
                    }
                    // A single missile destroys the mini base outright, while grenades need three
                    // hits in BlastBasesWithGrenade.
                    if (ChkcollwithMinibases(missileLauncher.lstbullet[i].body.BoundingBox))
                    {
                        // Both setups below target the one shared explosion system. The second
                        // World and color assignment, at the missile's position, is the one left
                        // in place when this method returns.
                        SceneEnv.mcExplosionParticleSystem.World = Matrix.CreateTranslation(SceneEnv.minBase.body.Position + new Vector3(0, 10, 0));
                        SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Beige;
                        SceneEnv.mcExplosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);
                        Engine.GameSound.SoundName = "explosion_sound_2";
                        Engine.GameSound.PlaySound();

                        SceneEnv.MiniBaseDestroyed = true;
                        SceneEnv.minBase.sceneObject.Visibility = ObjectVisibility.None;
                        // Parking the base far off the map keeps its box away from later overlap
                        // tests. The hidden check in ChkcollwithMinibases also ignores it from now
                        // on.
                        SceneEnv.minBase.body.Position = new Vector3(-10000,-1000, -10000);

                        SceneEnv.mcExplosionParticleSystem.World = Matrix.CreateTranslation(missileLauncher.lstbullet[i].body.Position + new Vector3(0, 0.5f, 0));
                        SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Red;
                        SceneEnv.mcExplosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);

                        missileLauncher.lstbullet[i].isActive = false;
                        missileLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                        missileLauncher.lstbullet[i].body.Position = missileLauncher.body.Position;
                    }
                    missileLauncher.lstbullet[i].UpdateWorld();
                }
                else
                {
                    missileLauncher.lstbullet[i].sceneObject.Visibility = ObjectVisibility.None;
                    missileLauncher.lstbullet[i].body.Position = missileLauncher.body.Position;
                }
            }
            #endregion missileLauncher
        }

        /// <summary>
        /// The kill target is indexed by SceneEnv.currentLevel, from levelUFOsMax in Adventure and
        /// from levelUFOsMaxForWO otherwise. For example, a target of 10 returns true once
        /// totalUFOsKilled reaches 10. HandleInput calls this only until SceneEnv.IsUFOburned
        /// latches true.
        /// </summary>
        private bool CheckUFOsBurnedOrNot()
        {
            if (SceneEnv.gameTheme == GameTheme.Adventure)
            {
                if (SceneEnv.totalUFOsKilled >= SceneEnv.levelUFOsMax[SceneEnv.currentLevel])
                {

                    return true;
                }
                else return false;
            }
            else
            {
                if (SceneEnv.totalUFOsKilled >= SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel])
                {

                    return true;
                }
                else return false;
            }
        }
        /// <summary>
        /// Respawns dead UFOs in the first three slots of SceneEnv.lstufo, which must therefore
        /// hold at least three. A respawn happens only while totalUFOsGenerated is still below the
        /// level's limit, so each respawn uses up one of the level's UFOs.
        /// </summary>
        private void ReActivateUFO()
        {
            for (int i = 0; i < 3; i++)
            {  
                if (SceneEnv.gameTheme == GameTheme.Adventure)
                {
                    if (SceneEnv.lstufo[i].IsDead && SceneEnv.levelUFOsMax[SceneEnv.currentLevel] > SceneEnv.totalUFOsGenerated)
                    {
                        SceneEnv.lstufo[i].IsAttack = true;

                        if (i == 0)
                        {
                            // A random spawn point is picked for each slot. It is replaced by
                            // originalPosition a few statements below, so the UFO starts from its
                            // original position.
                            SceneEnv.lstufo[i].body.Position = SceneEnv.firstUFOVectors[RandomVarClass.GetRandomInt(0, 3)];
                        }
                        else if (i == 1)
                        {
                            SceneEnv.lstufo[i].body.Position = SceneEnv.secondUFOVectors[RandomVarClass.GetRandomInt(0, 3)];
                        }
                        else if (i == 2)
                        {
                            SceneEnv.lstufo[i].body.Position = SceneEnv.thirdUFOVectors[RandomVarClass.GetRandomInt(0, 3)]; 
                        }

                        SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                        // For a value r from GetRandomFloat, the speed is 0.25r + 0.4. For
                        // example, r = 0.8 gives 0.6. The other theme's branch leaves the speed as
                        // it was.
                        SceneEnv.lstufo[i].body.Speed = RandomVarClass.GetRandomFloat() / 2 * 0.5f + 0.4f;
                        SceneEnv.lstufo[i].IsUFOBurned = false;
                        SceneEnv.lstufo[i].IsBorn = true;
                        SceneEnv.lstufo[i].CanDoStealth = true;
                        SceneEnv.lstufo[i].IsInStealth = false;
                        SceneEnv.lstufo[i].body.Position = SceneEnv.lstufo[i].originalPosition;
                        SceneEnv.lstufo[i].Ypos = 2;
                        SceneEnv.lstufo[i].IsDead = false;
                        // Starting at 80 health, a UFO takes 20 hits of 4 from non-missile guns,
                        // while one missile hit sets it to 0.
                        SceneEnv.lstufo[i].Health = 80;
                        SceneEnv.lstufo[i].IsCounted = false;
                        // totalUFOsGenerated gates the next respawn, and howManyUFOsCreated counts
                        // this player's respawns.
                        howManyUFOsCreated++;
                        SceneEnv.totalUFOsGenerated++;
                    }
                }
                else
                {
                    if (SceneEnv.lstufo[i].IsDead && SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel] > SceneEnv.totalUFOsGenerated)
                    {
                        SceneEnv.lstufo[i].IsAttack = true;
                        
                        if (i == 0)
                        {
                            SceneEnv.lstufo[i].body.Position =SceneEnv.firstUFOVectors[RandomVarClass.GetRandomInt(0, 3)];
                        }
                        else if (i == 1)
                        {
                            SceneEnv.lstufo[i].body.Position = SceneEnv.secondUFOVectors[RandomVarClass.GetRandomInt(0, 3)];
                        }
                        else if (i == 2)
                        {
                            SceneEnv.lstufo[i].body.Position =SceneEnv.thirdUFOVectors[RandomVarClass.GetRandomInt(0, 3)];
                        }
                        
                        SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                        SceneEnv.lstufo[i].IsUFOBurned = false;
                        SceneEnv.lstufo[i].IsBorn = true;
                        SceneEnv.lstufo[i].CanDoStealth = true;
                        SceneEnv.lstufo[i].IsInStealth = false;
                        SceneEnv.lstufo[i].body.Position = SceneEnv.lstufo[i].originalPosition;
                        SceneEnv.lstufo[i].Ypos = 2;
                        SceneEnv.lstufo[i].IsDead = false;
                        SceneEnv.lstufo[i].Health = 80;
                        SceneEnv.lstufo[i].IsCounted = false;
                        howManyUFOsCreated++;
                        SceneEnv.totalUFOsGenerated++;
                    }
                }
            }
        }
        

        /// <summary>
        /// Checks Collision with the Mini Base with BoundingBox given as parameter. 
        /// </summary>
        /// <param name="boundingBox"></param>
        /// <returns></returns>
        private bool ChkcollwithMinibases(BoundingBox boundingBox)
        {
            // A hidden base cannot be hit, so a destroyed base stops blocking movement and stops
            // absorbing missiles.
            if (SceneEnv.minBase.sceneObject.Visibility == ObjectVisibility.None)
                return false;

            if (SceneEnv.minBase.body.BoundingBox.Intersects(boundingBox))
            {


                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks Collision with player Bounding Box and CCMS given as parameter. 
        /// </summary>
        /// <param name="bb"></param>
        /// <returns></returns>
        public bool ChkcollwidObjects (BoundingBox bb)
        { 
            // The current gun's box acts as the player's collision volume for objective pickups.
            if (currentGun.body.BoundingBox.Intersects(bb))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks Collision with Pistol's or UGI's or  MachineGun's or LaserBullet's Bounding Box and Normal UFO or Stealth UFO given as parameter. 
        /// </summary>
        /// <param name="bb"></param>
        /// <param name="gun">The gun that fired the bullet: its damage is dealt.</param>
        /// <returns></returns>
        public bool ChkcollwithUFO(BoundingBox bb, Gun gun)
        {
            // Only UFOs that are born and not yet burned can be hit. The first overlapping UFO
            // takes the hit and the method returns, so one bullet damages at most one UFO per
            // call.
            for (int i = 0; i < SceneEnv.lstufo.Count; i++)
            {
                if (SceneEnv.lstufo[i].IsBorn && !SceneEnv.lstufo[i].IsUFOBurned)
                {
                    if (SceneEnv.lstufo[i].body.BoundingBox.Intersects(bb))
                    {
                        currentUFo = SceneEnv.lstufo[i];
                        if (makeCollision)
                        {
                            SceneEnv.mcExplosionParticleSystem.World = Matrix.CreateTranslation(SceneEnv.lstufo[i].body.Position);

                            SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Beige;
                            SceneEnv.mcExplosionParticleSystem.SetupToAutoExplodeEveryInterval(2f);
                            makeCollision = false;
                        }
                        else { makeCollision = true; }

                        // Any gun except the missile launcher deals 4 damage, and a missile sets
                        // health straight to 0.
                        if (gun != missileLauncher)
                        {
                            currentUFo.Health= currentUFo.Health - 4;
                        }
                        else
                        {
                            currentUFo.Health = 0;
                        }

                        Engine.GameSound.SoundName = "metal_sound_1";
                        Engine.GameSound.PlaySound();
                        // A UFO at or below zero is marked burned and can no longer go into
                        // stealth. The crash handling in HandleInput then drops it and awards the
                        // score.
                        if (currentUFo.Health <= 0)
                        {
                            currentUFo.IsUFOBurned = true;
                            currentUFo.CanDoStealth = false;

                            // HandleInput only crashes UFOs that are visible. A stealth UFO that
                            // is hidden when it dies is shown again so its fall is played and
                            // scored.
                            if (currentUFo.IsInStealth)
                            {
                                if (currentUFo.sceneObject.Visibility == ObjectVisibility.None)
                                {
                                    currentUFo.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Checks Collision with Pistol's or UGI's or  MachineGun's or LaserBullet's Bounding Box and CropMachines given as parameter. 
        /// </summary>
        /// <param name="bb"></param>
        /// <param name="gun">The gun that fired the bullet: its damage is dealt.</param>
        /// <returns></returns>
        public bool ChkcollwithCCMS(BoundingBox bb, Gun gun)
        {
            // Only visible crop machines with health left can be hit, and the first overlapping
            // one takes the hit. Each non-missile hit removes 25, so a machine at 100 dies after
            // four hits. Health can drop below zero, for example 10 becomes -15, after which the
            // health check skips the machine.
            for (int i = 0; i < SceneEnv.lstCropMachines.Count; i++)
            {
                if (SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility != ObjectVisibility.None)
                {
                    if (SceneEnv.lstCropMachines[i].Health > 0)
                    {
                        if (SceneEnv.lstCropMachines[i].body.BoundingBox.Intersects(bb))
                        {
                            currentCM = SceneEnv.lstCropMachines[i];
                            if (gun != missileLauncher)
                            {
                                currentCM.Health = currentCM.Health - 25;
                            }
                            else
                            {
                                currentCM.Health = 0;
                            }
                            Engine.GameSound.SoundName = "metal_sound_4";
                            Engine.GameSound.PlaySound();
                            return true;
                        }
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Special Method to use when laser gun is fired-> fires laser gun 
        /// </summary>
        private void FireONLaserBullets()
        {
            // The beam faces along the gun's rotation plus 90 degrees of yaw. The ray starts 2
            // units ahead of the gun, and the visible model sits 4 units higher.
            if (lasermodel.isActiveforLaser)
            {
                lasermodel.sceneObject.Visibility =  ObjectVisibility.Rendered;
                lasermodel.body.EulerRotation = new Vector3(currentGun.body.EulerRotation.X, currentGun.body.EulerRotation.Y + MathHelper.ToRadians(90), currentGun.body.EulerRotation.Z);
                    
                // The 90-degree yaw is applied as a separate matrix after the gun's orientation,
                // and the local +X axis is then turned into the beam direction.
                LaserRot = MathUtil.Vector3ToMatrix(currentGun.body.EulerRotation - bulletrotOffset) * Matrix.CreateRotationY(MathHelper.ToRadians(90));
                lasermodel.laserRay.Direction = Vector3.Transform(new Vector3(1, 0, 0), LaserRot); 
                lasermodel.laserRay.Position = currentGun.body.Position +lasermodel.laserRay.Direction * 2;
                lasermodel.body.Position = currentGun.body.Position + new Vector3(0, 4, 0) + lasermodel.laserRay.Direction * 2;
                // The laser sound restarts whenever any other sound has taken over
                // Engine.GameSound, for example a metal hit sound.
                if (Engine.GameSound.SoundName != "Laser")
                {
                    Engine.GameSound.SoundName = "Laser";
                    Engine.GameSound.PlaySound();
                }
            }
            else
            {
                // The hidden beam waits at the gun so it appears there when it is switched on
                // again.
                lasermodel.sceneObject.Visibility = ObjectVisibility.None;
                lasermodel.body.Position = currentGun.body.Position;
            }

            lasermodel.UpdateWorld();
           
        }


        public GameTime gametime;

        /// <summary>
        /// Throw Grenade Stuff goes here
        /// </summary>
        private void ThrowGrenade()
        {
            // Consumes the press flag. grenadeCounter was reset to 0 by that press and goes to 1
            // after a launch, so at most one Ideal grenade leaves per press even if several are
            // ready.
            if (isGranadeFired)
            {
                isGranadeFired = false;
                for (int i = 0; i < lstgrenade.Count; i++)
                {
                    if (lstgrenade[i].state == BulletModelState.Ideal && grenadeCounter == 0)
                    {                       
                        lstgrenade[i].state = BulletModelState.Moving;
                        // The start point is 5 units above the gun of SceneEnv.player rather than
                        // this instance's own gun.
                        lstgrenade[i].body.Position = SceneEnv.player.currentGun.body.Position + new Vector3(0, 5, 0); ;
                        lstgrenade[i].sceneObject.Visibility = ObjectVisibility.Rendered;
                        lstgrenade[i].IsPlanted = true;

                        // The grenade flies flat along the yaw plus 1.57 radians (about a quarter
                        // turn). Pitch is ignored, so aiming up or down does not change the throw.
                        lstgrenade[i].directionToMove = Vector3.Transform(new Vector3(1, 0, 0), Matrix.CreateRotationY(MathHelper.WrapAngle(rotation.Y + 1.57f)));
                        lstgrenade[i].UpdateWorld();

                        // deltaD starts at 1 and heighD at 0.03 per frame. heightReached is
                        // cleared so the new throw climbs first.
                        deltaD = 1f;
                        heighD = 0.03f;
                        heightReached = false;
                        grenadeCounter += 1;
                    }
                    
                }
                
            }
            // Only the first Moving grenade is advanced, because of the break. It moves 0.7 units
            // per frame horizontally and climbs 0.03 per frame until it passes 6.5. After that it
            // falls 0.1 times deltaD per frame while above 0. deltaD grows by 0.5 every frame up
            // to 10. For example, from a start height of 5 it climbs for about 51 frames, and by
            // then deltaD is capped, so it falls 1 unit per frame.
            for (int i = 0; i < lstgrenade.Count; i++)
            {
                if (lstgrenade[i].state == BulletModelState.Moving)
                {
                    IsBombPlanted = true;                  
                    lstgrenade[i].body.Position += 0.7f * lstgrenade[i].directionToMove;

                    if (!heightReached)
                    {
                        lstgrenade[i].body.Position += new Vector3(0, heighD, 0);
                        if (lstgrenade[i].body.Position.Y > 8f - 1.5f) heightReached = true;

                    }
                    if (lstgrenade[i].body.Position.Y > 0f)
                        if (heightReached)
                            lstgrenade[i].body.Position += new Vector3(0, -0.1f * deltaD, 0);

                    deltaD += 0.5f;
                    if (deltaD > 10)
                        deltaD = 10;
                    lstgrenade[i].UpdateWorld();
                    break;
                }                       
                    // This reset runs for each non-moving entry before a moving one is reached.
                    // The break after a moving grenade skips it, so the flag ends true exactly
                    // when a Moving grenade exists.
                    IsBombPlanted = false;                
            }


            // Fuse timers are polled only while some grenade is in flight. Each planted grenade
            // detonates when its ChkGrenadeTimeUp reports 1.
            if (IsBombPlanted)
            {
                for (int i = 0; i < lstgrenade.Count; i++)
                {
                    if (lstgrenade[i].IsPlanted)
                    {
                        if (lstgrenade[i].ChkGrenadeTimeUp.CheckTimeCounter(1))
                        {
                            lstgrenade[i].state = BulletModelState.None;
                            lstgrenade[i].body.Position += new Vector3(0,0,0);
                            lstgrenade[i].sceneObject.Visibility = ObjectVisibility.None;
                            lstgrenade[i].IsPlanted = false;

                            lstgrenade[i].UpdateWorld();
                            Engine.GameSound.SoundName = "explosion_sound_2";
                            Engine.GameSound.PlaySound();

                            // The blast hits every alien within 20 units and every crop machine
                            // within 15 units of the landing point, plus the mini base if it
                            // overlaps the grenade's oriented box.
                            SceneEnv.mcExplosionParticleSystem.World = Matrix.CreateTranslation(lstgrenade[i].body.Position + new Vector3(0, 0.5f, 0));
                            SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Red;
                            SceneEnv.mcExplosionParticleSystem.SetupToAutoExplodeEveryInterval(1f);
                            BlastAliensWithGrenade(lstgrenade[i].body.Position);
                            BlastCCMSWithGrenade(lstgrenade[i].body.Position);
                            BlastBasesWithGrenade(i);
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Aliens in the level get killed when the grenade is fired as per the set of algorithm 
        /// </summary>
        /// <param name="position"></param>
        private void BlastAliensWithGrenade(Vector3 position)
        {
            // Only walking or attacking aliens count. Each one in range gives 50 score and 50
            // money. For example, three aliens in range add 150, while the popup still reads 50.
            for (int i = 0; i < SceneEnv.lstAliens.Count; i++)
            {
                if (SceneEnv.lstAliens[i].state == AlienState.Walk || SceneEnv.lstAliens[i].state == AlienState.Attack)
                {
                    if (Vector3.Distance(SceneEnv.lstAliens[i].body.position, position) <= 20)
                    {
                        SceneEnv.NoofAliensShot++;
                        SceneEnv.Score += 50;
                        MoneyLeft += 50;

                        SceneEnv.scoreString = "50";
                        SceneEnv.showScore = true;
                        SceneEnv.lstAliens[i].state = AlienState.Dead;
                    }
                }
            }
        }


        /// <summary>
        /// Cropmachine both normal and out of order in the level get killed when the grenade is fired as per the set of algorithm 
        /// </summary>
        /// <param name="position"></param>
        private void BlastCCMSWithGrenade(Vector3 position)
        {
            // Every crop machine within 15 units has its health set to 0, whether or not it is
            // visible or still alive.
            for (int i = 0; i < SceneEnv.lstCropMachines.Count; i++)
            {    
                    if (Vector3.Distance(SceneEnv.lstCropMachines[i].body.position, position) <= 15)
                    {
                        SceneEnv.lstCropMachines[i].Health = 0;
                    }
                

            }
        }


        /// <summary>
        /// Mini and Mega Bases get destroyed when it hits three times 
        /// </summary>
        /// <param name="no"></param>
        private void BlastBasesWithGrenade(int no)
        {
            // A hidden base is already destroyed and cannot absorb further hits.
            if (SceneEnv.minBase.sceneObject.Visibility == ObjectVisibility.None)
                return;
            if (SceneEnv.minBase.body.OrientedBoundingBox.Intersects(ref lstgrenade[no].body.obb))
            {
                // NoofGrenadeHit lives in SceneEnv and is not reset here. Each hit divides the
                // base's scale by 1.5, so a scale of 1 becomes about 0.67 and then 0.44, and the
                // third hit removes the base.
                SceneEnv.NoofGrenadeHit++;
                SceneEnv.minBase.body.Scale /= 1.5f;
                SceneEnv.LeftVibration = 0.1f;
                SceneEnv.RightVibration = 0.1f;
                // The vibration values are pushed to the controller right away instead of waiting
                // for the next SceneEnv update.
                SceneEnv.UpdateVibration();
                if (SceneEnv.NoofGrenadeHit >=3)
                {
                    SceneEnv.MiniBaseDestroyed = true;
                    SceneEnv.minBase.sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.minBase.body.Position = new Vector3(-10000, -1000, -10000);
                }
                SceneEnv.minBase.UpdateWorld();
               
            }

        }


        /// <summary>
        /// Generates initial position of the grenade box when the game begins
        /// Specific times are used to show and hide grenade boxes
        /// </summary>
        private void PlaceGrenadeBox()
        {
            // The single & evaluates both operands, so the 30-unit show timer is polled every
            // frame even while the box is visible. When it fires, the box appears at a random
            // point between the corners (-200,0,-200) and (200,0,200).
            if (SceneEnv.FirstGrenadeBox.sceneObject.Visibility == ObjectVisibility.None & SceneEnv.FirstGrenadeBox.ChkGrenadeBoxShowTime.CheckTimeCounter(30))
            {             
                SceneEnv.FirstGrenadeBox.body.Position =RandomVarClass.GetRandomVector3(new Vector3(-200, 0, -200), new Vector3(200, 0, 200));
                SceneEnv.FirstGrenadeBox.sceneObject.Visibility = ObjectVisibility.Rendered;
                SceneEnv.FirstGrenadeBox.IsAlive = true;
                SceneEnv.GrenadeOffOn = true;
                SceneEnv.FirstGrenadeBox.UpdateWorld();
            }
        }

        /// <summary>
        /// Hides the grenade box once its display time is up
        /// and restarts the timer for showing it again
        /// </summary>
        private void RemoveGrenadeBox()
        {
            // GrenadeOffOn stays set after a pickup too, so this display timer still runs out
            // later and hides the box again.
            if (SceneEnv.GrenadeOffOn)
            {
                if (SceneEnv.FirstGrenadeBox.ChkGBtimeIsUp.CheckTimeCounter(20))
                {
                    SceneEnv.FirstGrenadeBox.sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.FirstGrenadeBox.IsAlive = false;
                    SceneEnv.GrenadeOffOn = false;
                    SceneEnv.FirstGrenadeBox.ChkGrenadeBoxShowTime.timeFlagStart = true;  //to restart timer for showing grenade box againt
                    SceneEnv.FirstGrenadeBox.UpdateWorld();
                }
            }
        }

        /// <summary>
        /// Checks Player Collision with Grenade Box occurs when player steps near a grenade box
        /// GreandeBox visibilty set to none
        /// </summary>
        private void CheckPlayerGrenadeBoxCollision()
        {
            // The player picks the box up within 6 units of Position and gains 5 grenades.
            // Clearing IsAlive stops the same box from being collected again before it respawns.
            if (SceneEnv.FirstGrenadeBox.IsAlive)
            {
                if (Vector3.Distance(SceneEnv.FirstGrenadeBox.body.Position, Position) <= 6)
                {
                    SceneEnv.NoGrenadesLeft += 5;
                    SceneEnv.FirstGrenadeBox.IsPickedUp = true;
                    SceneEnv.FirstGrenadeBox.IsAlive = false;
                    SceneEnv.FirstGrenadeBox.sceneObject.Visibility = ObjectVisibility.None;
                    SceneEnv.FirstGrenadeBox.ChkGrenadeBoxShowTime.timeFlagStart = true;  //to restart timer for showing grenade box againt

                    Engine.GameSound.SoundName = "alert_sound_2";
                    Engine.GameSound.PlaySound();
                    SceneEnv.FirstGrenadeBox.UpdateWorld();
                }

            }
        }

        private void Reset()
        {
        }

        /// <summary>
        /// UpDate Camera Position based on Camera LookAt and Offset of Player.  
        /// </summary>

        public void UpDateCamera()
        {
            // The look-at point is the gun position plus camLookOffset turned by the gun's
            // rotation. The eye is built the same way from camOffset, 5 units higher in first
            // person. For example, with zero rotation, the gun at the origin and third-person
            // offsets, the eye is (0,15,35) looking at (0,5,0).
            Rotation = MathUtil.Vector3ToMatrix(currentGun.body.EulerRotation-rotOffset);
            Engine.camera.LookAt = currentGun.body.Position;
            translation = Vector3.Transform(camLookOffset, Rotation);
            Engine.camera.LookAt += translation;

            if (fpsCamOn)
            {
                cameraPos = currentGun.body.Position + new Vector3(0,5,0);
            }
            else
            {
                cameraPos = currentGun.body.Position;
            }
            translation = Vector3.Transform(camOffset, Rotation);
            cameraPos += translation;

            //Camera Checking collision with floor.
            if (cameraPos.Y >= 0.75f)
            {
                Engine.camera.Position = cameraPos;
                adjustedCameraPos = Engine.camera.Position;
            }
            else
            {
                Engine.camera.Position = new Vector3(cameraPos.X, 0.75f, cameraPos.Z);
                adjustedCameraPos = cameraPos;
            }

            translation = Vector3.Zero;
        }

        /// <summary>
        /// UpDate Camera Position for Missile Launcher based on Camera LookAt and Offset of Player.  
        /// </summary>
        public void UpDateCameraformissileLauncher()
        {
            // Same rig as UpDateCamera, tilted by missilerotOffset. It has no first-person lift
            // and no floor clamp, and it leaves adjustedCameraPos as it was.
            Rotation = MathUtil.Vector3ToMatrix(currentGun.body.EulerRotation - missilerotOffset);
            Engine.camera.LookAt = currentGun.body.Position;
            translation = Vector3.Transform(camLookOffset, Rotation);
            Engine.camera.LookAt += translation;

            cameraPos = currentGun.body.Position;
            translation = Vector3.Transform(camOffset, Rotation);
            cameraPos += translation;
            Engine.camera.Position = cameraPos;

            translation = Vector3.Zero;
        }

        /// <summary>
        /// Checks Collision of the player with the platform which the Boundary for Player
        /// returns bool 
        /// </summary>
        /// <param name="Pos"></param>
        /// <returns></returns>
        public bool CheckCollwidBoundary(Vector3 Pos)
        {
            // Any result other than Contains counts as outside, so HandleInput refuses a move
            // whose end point would leave the platform's box.
            if (SceneEnv.platform.body.BoundingBox.Contains(Pos) != ContainmentType.Contains)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to handle keyboard and gamepad input
        /// Fires bullets for different guns explodes grenades, rotates camera position and 
        /// shows ufo destruction animations.
        /// </summary>
        public void HandleInput()
        {
            // Switches between first-person and third-person cameras. First person hides the
            // avatar and shows the held prop; third person shows both. In third person the hidden
            // aim drops 5 units when the gun is at least 5 high.
            if(Engine.GamePadDevice.WasButtonPressed(Buttons.X))
            {
                if (!fpsCamOn)
                {
                    fpsCamOn = true;
                    camOffset = new Vector3(0, 1, 1.5f);
                    camLookOffset = new Vector3(0, 0, -30);
                    missleLancherAim.body.Position = currentGun.body.Position;

                    SceneEnv.avatarObject.Visibility = ObjectVisibility.None;
                    SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                }
                else
                {
                    fpsCamOn = false;
                    camOffset = new Vector3(0, 15, 35);
                    camLookOffset = new Vector3(0, 5, 0);
                    if (currentGun.body.Position.Y >= 5)
                    {
                        missleLancherAim.body.Position = currentGun.body.Position - new Vector3(0, 5, 0);
                    }
                    else
                    {
                        missleLancherAim.body.Position = currentGun.body.Position;
                    }

                    missleLancherAim.sceneObject.Visibility = ObjectVisibility.None;

                    SceneEnv.avatarObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                    SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                }
                // Switching modes clamps the pitch into 0.07 to 0.5 radians, so neither view
                // starts at an extreme angle.
                rotation.X = MathHelper.Clamp(rotation.X, 0.07f, 0.5f);
            }

            if (Engine.GamePadDevice.WasButtonPressed(Buttons.DPadRight))
            {
                #region MiniBase
                    // Right cycling wraps from the last weapon to the first without checking
                    // IsBought. Otherwise it moves on only if the next weapon is bought, and beeps
                    // and stays put if not. For example, with three weapons and slot 2 unbought,
                    // pressing from slot 1 beeps and stays on 1.
                    if (selectedWeapon == lstAvailableWeapons.Count - 1)
                {
                    selectedWeapon = 0; 
                }
                else if(selectedWeapon < lstAvailableWeapons.Count - 1)
                {
                    if (lstAvailableWeapons[selectedWeapon + 1].IsBought)
                    {
                        selectedWeapon++;
                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }
                }
                // The new gun takes over the old gun's position and rotation, so switching does
                // not move the player.
                gun = lstAvailableWeapons[selectedWeapon];
                #endregion Minibase

                if (gun != null)
                {
                    gun.body.Position = currentGun.body.Position;
                    gun.body.EulerRotation = currentGun.body.EulerRotation;
                    gun.UpdateWorld();
                    currentGun = gun;

                    if (currentGun.body.Position.Y >= 5)
                    {
                        missleLancherAim.body.Position = currentGun.body.Position - new Vector3(0, 5, 0);
                    }
                    else
                    {
                        missleLancherAim.body.Position = currentGun.body.Position;
                    }

                    // The new gun becomes the avatar's prop and is hidden at first. The mode
                    // branch below then shows it again.
                    SceneEnv.avatarProp = currentGun;
                    SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.None;
                }
                if (fpsCamOn)
                {
                    camOffset = new Vector3(0, 1, 1.5f);
                    camLookOffset = new Vector3(0, 0, -30);
                    rotation.X = MathHelper.Clamp(rotation.X, 0.07f, 0.5f);

                    SceneEnv.avatarObject.Visibility = ObjectVisibility.None;
                    SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                }
                else
                {

                    camOffset = new Vector3(0, 15, 35);
                    camLookOffset = new Vector3(0, 5, 0);
                    missleLancherAim.sceneObject.Visibility = ObjectVisibility.None;

                    SceneEnv.avatarObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                    SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                }
                rotation.X = MathHelper.Clamp(rotation.X, 0.07f, 0.5f);
                SceneEnv.currentType = AlienHideout.AnimationType.GunSkie;
            }
            if (Engine.GamePadDevice.WasButtonPressed(Buttons.DPadLeft))
            {
                #region MiniBase
                    // Left cycling wraps from the first weapon to the last only if the last is
                    // bought. Otherwise it steps back only onto a bought weapon, beeping when that
                    // fails.
                    if (selectedWeapon == 0)
                    {
                        if (lstAvailableWeapons[lstAvailableWeapons.Count-1].IsBought)
                        {
                            selectedWeapon = lstAvailableWeapons.Count - 1;
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                    }
                    else if (selectedWeapon > 0)
                    {
                        if (lstAvailableWeapons[selectedWeapon - 1].IsBought)
                        {
                            selectedWeapon--;
                        }
                        else
                        {
                            Engine.GameSound.SoundName = "beep_sound_1";
                            Engine.GameSound.PlaySound();
                        }
                    }
                gun = lstAvailableWeapons[selectedWeapon];
                #endregion Minibase
                if (gun != null)
                {
                    gun.body.Position = currentGun.body.Position;
                    gun.body.EulerRotation = currentGun.body.EulerRotation;
                    gun.UpdateWorld();
                    currentGun = gun;
                    
                    if (currentGun.body.Position.Y >= 5)
                    {
                        missleLancherAim.body.Position = currentGun.body.Position - new Vector3(0, 5, 0);
                    }
                    else
                    {
                        missleLancherAim.body.Position = currentGun.body.Position;
                    }
                    SceneEnv.avatarProp = currentGun;
                    SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.None;
                }
                if (fpsCamOn)
                {
                    camOffset = new Vector3(0, 1, 1.5f);
                    camLookOffset = new Vector3(0, 0, -30);
                    // The first-person clamp here is followed by the general clamp below, so after
                    // a left switch the pitch always ends between 0.07 and 0.3.
                    rotation.X = MathHelper.Clamp(rotation.X, 0.07f, 1.57f);
                    SceneEnv.avatarObject.Visibility = ObjectVisibility.None;
                }
                else
                {

                    camOffset = new Vector3(0, 15, 35);
                    camLookOffset = new Vector3(0, 5, 0);
                    missleLancherAim.sceneObject.Visibility = ObjectVisibility.None;
                }
                rotation.X = MathHelper.Clamp(rotation.X, 0.07f, 0.3f);
                SceneEnv.currentType = AlienHideout.AnimationType.GunSkie;
                // Unlike the right d-pad path, this one ends with the held prop hidden in both
                // camera modes.
                SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.None;
            }

            // isMoving is cleared every frame, so any stick deflection sets delta back to 0.6.
            isMoving = false;
            if (Engine.GamePadDevice.LeftStickPosition.X != 0 || Engine.GamePadDevice.LeftStickPosition.Y != 0)
            {
                if (!isMoving)
                {
                    isMoving = true;
                    delta = 0.6f;
                }

                // Stick input is scaled by 0.6 and the stick's Y becomes -Z, then turned by the
                // yaw. For example, full forward stick at zero yaw gives a step of (0,0,-0.6) per
                // frame.
                tempX = Engine.GamePadDevice.LeftStickPosition.X * delta;
                tempZ = Engine.GamePadDevice.LeftStickPosition.Y * delta;

                tempPosition = new Vector3(tempX, 0, -tempZ);
                tempPosition = Vector3.Transform(tempPosition, Matrix.CreateRotationY(rotation.Y));

                // The move is applied only if its end point stays on the platform. If the moved
                // gun box then overlaps the mini base, the saved position is restored and the aim
                // stays where it was.
                if (CheckCollwidBoundary(currentGun.body.Position + tempPosition))
                {
                    calcTempPosition = currentGun.body.Position;
                    currentGun.body.Position += tempPosition;
                    if (ChkcollwithMinibases(currentGun.body.BoundingBox))
                    {
                        currentGun.body.Position = calcTempPosition;
                    }
                    else
                        missleLancherAim.body.Position = currentGun.body.Position;
                }
            }

            // Turning speed is |x| times Engine.TurnSpeed, scaled by 1.25 for |x| between 0.2 and
            // 0.6 and by 2 above 0.6. A deflection of 0.2 or less, or exactly 0.6, does not turn.
            // For example, x = 0.5 turns 0.625 times TurnSpeed per frame. Left adds to the yaw and
            // right subtracts.
            if (Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickLeft))
            {
                rotationSpeed = Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) * Engine.TurnSpeed;
                if (Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) > 0.2f && Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) < 0.6f)
                {
                    rotation.Y += rotationSpeed * 1.25f;
                }
                else if (Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) > 0.6f)
                {
                    rotation.Y += rotationSpeed * 2;
                }

            }
            if (Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickRight))
            {
                rotationSpeed = Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) * Engine.TurnSpeed;
                if (Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) > 0.2f && Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) < 0.6f)
                {
                    rotation.Y -= rotationSpeed * 1.25f;
                }
                else if (Math.Abs(Engine.GamePadDevice.State.ThumbSticks.Right.X) > 0.6f)
                {
                    rotation.Y -= rotationSpeed * 2;
                }
            }
            // Pitch changes by 0.01 rad per frame. Raising it clamps to 0.8 and lowering it clamps
            // to 0.5, so lowering from 0.7 jumps straight to 0.5. InvertY swaps which input raises
            // it.
            if (Engine.KeyBoardDevice.IsKeyDown(Keys.Up) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickUp))
            {
                if (!Engine.InvertY)
                {
                    if (fpsCamOn)
                    {
                        rotation.X += 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0, 0.8f);
                    }
                    else
                    {
                        rotation.X += 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0, 0.8f);
                    }
                }
                else
                {
                    if (fpsCamOn)
                    {
                        rotation.X -= 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0f, 0.5f);
                    }
                    else
                    {
                        rotation.X -= 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0f, 0.5f);
                    }
                }
            }
            if (Engine.KeyBoardDevice.IsKeyDown(Keys.Down) || Engine.GamePadDevice.IsButtonDown(Buttons.RightThumbstickDown))
            {
                if (!Engine.InvertY)
                {
                    if (fpsCamOn)
                    {
                        rotation.X -= 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0, 0.5f);
                    }
                    else
                    {
                        rotation.X -= 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0, 0.5f);
                    }
                }
                else
                {
                    if (fpsCamOn)
                    {
                        rotation.X += 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0, 0.8f);
                    }
                    else
                    {
                        rotation.X += 0.01f;
                        rotation.X = MathHelper.Clamp(rotation.X, 0, 0.8f);
                    }
                }
            }
            // Roll is always zero. The aim object gets the same wrapped pitch and yaw as the gun.
            currentGun.body.EulerRotation = new Vector3(Util.WrapAngle(rotation.X), Util.WrapAngle(rotation.Y), 0);
            missleLancherAim.body.EulerRotation = new Vector3(Util.WrapAngle(rotation.X), Util.WrapAngle(rotation.Y), 0);

            // Weapon props are drawn at scale 1 in first person and scale 2 in third person.
            if (fpsCamOn)
            {
                SceneEnv.propPistol.body.Scale = new Vector3(1f);
                SceneEnv.propUGI.body.Scale = new Vector3(1f);
                SceneEnv.propMachineGun.body.Scale = new Vector3(1f);
                SceneEnv.propLaserGun.body.Scale = new Vector3(1f);
                SceneEnv.propMissileLancher.body.Scale = new Vector3(1f);
            }
            else
            {
                SceneEnv.propPistol.body.Scale = new Vector3(2f);
                SceneEnv.propUGI.body.Scale = new Vector3(2f);
                SceneEnv.propMachineGun.body.Scale = new Vector3(2f);
                SceneEnv.propLaserGun.body.Scale = new Vector3(2f);
                SceneEnv.propMissileLancher.body.Scale = new Vector3(2f);
            }

            // Only the prop matching the current gun is placed 5 units above the gun, turned to
            // match and shown. The other four are hidden.
            if (currentGun == pistol)
            {
                SceneEnv.propPistol.body.Position = currentGun.body.Position + new Vector3(0, 5, 0);
                SceneEnv.propPistol.body.EulerRotation = currentGun.body.EulerRotation;
                SceneEnv.propPistol.UpdateWorld();
                SceneEnv.propPistol.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                SceneEnv.propUGI.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMachineGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propLaserGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMissileLancher.sceneObject.Visibility = ObjectVisibility.None;
            }
            else if (currentGun == UGI)
            {
                SceneEnv.propUGI.body.Position = currentGun.body.Position + new Vector3(0, 5, 0);
                SceneEnv.propUGI.body.EulerRotation = currentGun.body.EulerRotation;
                SceneEnv.propUGI.UpdateWorld();
                SceneEnv.propPistol.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propUGI.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                SceneEnv.propMachineGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propLaserGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMissileLancher.sceneObject.Visibility = ObjectVisibility.None;
            }
            else if (currentGun == machineGun)
            {
                SceneEnv.propMachineGun.body.Position = currentGun.body.Position + new Vector3(0, 5, 0);
                SceneEnv.propMachineGun.body.EulerRotation = currentGun.body.EulerRotation;
                SceneEnv.propMachineGun.UpdateWorld();
                SceneEnv.propPistol.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propUGI.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMachineGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                SceneEnv.propLaserGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMissileLancher.sceneObject.Visibility = ObjectVisibility.None;
            }
            else if (currentGun == laserGun)
            {
                SceneEnv.propLaserGun.body.Position = currentGun.body.Position + new Vector3(0, 5, 0);
                SceneEnv.propLaserGun.body.EulerRotation = currentGun.body.EulerRotation;
                SceneEnv.propLaserGun.UpdateWorld();
                SceneEnv.propPistol.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propUGI.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMachineGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propLaserGun.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                SceneEnv.propMissileLancher.sceneObject.Visibility = ObjectVisibility.None;
            }
            else if (currentGun == missileLauncher)
            {
                SceneEnv.propMissileLancher.body.Position = currentGun.body.Position + new Vector3(0, 5, 0);
                SceneEnv.propMissileLancher.body.EulerRotation = currentGun.body.EulerRotation;
                SceneEnv.propMissileLancher.UpdateWorld();
                SceneEnv.propPistol.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propUGI.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMachineGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propLaserGun.sceneObject.Visibility = ObjectVisibility.None;
                SceneEnv.propMissileLancher.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            }

            // The grenade count drops as soon as the button is pressed, before ThrowGrenade checks
            // for an Ideal grenade.
            if (Engine.KeyBoardDevice.WasKeyPressed(Keys.U) || Engine.GamePadDevice.WasButtonPressed(Buttons.LeftTrigger))
            {
                if (SceneEnv.NoGrenadesLeft > 0)
                {
                    isGranadeFired = true;
                    killAliens = false;
                    grenadeCounter = 0;
                    SceneEnv.NoGrenadesLeft--;
                }



            }
            #region GrenadeCounter
            if (ChkForGrenadeLaunch.CheckTimeCounter(5))
            {
                IsItOKtoGrenade = true;
                ChkForGrenadeTimeReset.timeFlagStart = false;

            }
            if (IsItOKtoGrenade)
            {
                if (ChkForGrenadeTimeReset.CheckTimeCounter(5))
                {
                    IsItOKtoGrenade = false;
                    ChkForGrenadeLaunch.timeFlagStart = false;
                }
            }
            #endregion GrenadeCounter
            // The grenade is launched in the same frame as the press, because ThrowGrenade runs
            // right after the flag is set.
            ThrowGrenade();

            // Semi-automatic guns respond only to a fresh press. Automatic guns fire while the
            // trigger is held, and letting go clears isfired and switches off the laser beam.
            if (!currentGun.isAutomatic)
            {

                if (Engine.KeyBoardDevice.WasKeyPressed(Keys.Space) || Engine.GamePadDevice.WasButtonPressed(Buttons.RightTrigger))
                {
                    if (currentGun.totalbullets > 0 || currentGun.Name == "Pistol")
                    {
                        currentGun.isfired = true;
                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }
                }


            }
            else
            {
                if (Engine.KeyBoardDevice.IsKeyDown(Keys.Space) || Engine.GamePadDevice.IsButtonDown(Buttons.RightTrigger))
                {
                    if (currentGun.totalbullets > 0 || currentGun.Name == "Pistol")
                    {
                        currentGun.isfired = true;

                    }
                    else
                    {
                        Engine.GameSound.SoundName = "beep_sound_1";
                        Engine.GameSound.PlaySound();
                    }
                }
                else
                {
                    currentGun.isfired = false;
                    lasermodel.isActiveforLaser = false;
                }
            }

            // Fire runs before MoveBullet, so a newly launched bullet takes its first step in the
            // same frame.
            Fire();
            MoveBullet();
          
            // Once every UFO for the level is down, the flag stays set and the count is no longer
            // checked.
            if (!SceneEnv.IsUFOburned)
            {
                SceneEnv.IsUFOburned = CheckUFOsBurnedOrNot();
            }
            ReActivateUFO();
            // The explosion sound is started again on every frame while BigbaseDestroyed stays
            // set.
            if (SceneEnv.BigbaseDestroyed)
            {
                Engine.GameSound.SoundName = "explosion_sound_2";
                Engine.GameSound.PlaySound();
            }

            // A burned UFO that is still visible sinks 0.1 units per frame and tumbles 0.05 rad on
            // each axis. For example, from height 2 it lands after about 20 frames. On landing it
            // scores 1000 in stealth or 500 otherwise, is hidden and parked at (-1000,0,-1000),
            // and is marked dead so ReActivateUFO can reuse the slot.
            for (int i = 0; i < 3; i++)
            {
                if (SceneEnv.lstufo[i].IsUFOBurned)
                {
                    if (SceneEnv.lstufo[i].sceneObject.Visibility != ObjectVisibility.None)
                    {
                        if (SceneEnv.lstufo[i].body.Position.Y > 0)
                        {
                            SceneEnv.lstufo[i].body.Position -= new Vector3(0, 0.1f, 0);
                            SceneEnv.lstufo[i].body.EulerRotation -= new Vector3(0.05f, 0.05f, 0.05f);

                            // The crash sound is started only when another sound has taken over
                            // since, so it does not restart every frame during the fall.
                            if (Engine.GameSound.SoundName != "ufo_crashing_sound_1")
                            {
                                Engine.GameSound.SoundName = "ufo_crashing_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {
                            // The IsDead check ensures each crash is scored and counted once.
                            if (!SceneEnv.lstufo[i].IsDead)
                            {
                                if (Engine.GameSound.SoundName != "explosion_sound_2")
                                {
                                    Engine.GameSound.SoundName = "explosion_sound_2";
                                    Engine.GameSound.PlaySound();
                                }
                                if (SceneEnv.lstufo[i].IsInStealth)
                                {
                                    SceneEnv.showScore = true;
                                    SceneEnv.scoreString = "1000";
                                    SceneEnv.Score += 1000;
                                    MoneyLeft += 1000;
                                }
                                else
                                {
                                    SceneEnv.showScore = true;
                                    SceneEnv.scoreString = "500";
                                    SceneEnv.Score += 500;
                                    MoneyLeft += 500;
                                }

                                SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.None;
                                SceneEnv.lstufo[i].body.Position = new Vector3(-1000, 0, -1000); //adjusted
                                SceneEnv.lstufo[i].body.EulerRotation = Vector3.Zero;
                                SceneEnv.lstufo[i].UpdateWorld();

                                SceneEnv.lstufo[i].IsDead = true;
                                SceneEnv.lstufo[i].IsBorn = false;
                                SceneEnv.lstufo[i].IsInStealth = false;

                                SceneEnv.lstufo[i].isVisible = false;
                                // totalUFOsKilled is the count CheckUFOsBurnedOrNot compares with
                                // the level's target.
                                SceneEnv.totalUFOsKilled++;
                            }
                        }
                    }
                }
            }

            // The laser beam is placed after the gun has moved and turned, so it leaves from this
            // frame's muzzle position.
            FireONLaserBullets();

            // Copies the gun position into Position after all movement, ready for the pickup
            // checks that UpDate runs next.
            Position = currentGun.body.Position;
        }

    }
}
