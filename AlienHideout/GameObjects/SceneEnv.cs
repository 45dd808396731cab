/*
 * Holds the shared, almost entirely static state of one game scene and drives it once per frame.
 * Update moves the first three UFOs toward the player's current gun, then fires and advances their
 * bullets. It also updates the crop machines, runs the health-box cycle, respawns crop machines up
 * to a per-level cap, toggles UFO stealth and advances the explosion, snow and smoke particle
 * systems. Every aiming and distance check uses player.currentGun.body.Position, while hits and
 * pickups write the static Player.Health. The lists, particle systems, camera and player must be
 * assigned before Update or DrawParticleSystem runs, and Update must run before drawing so the
 * explosion effect has its matrices.
 */
#region USING NAMESPACES
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using DPSF;
using DPSF.ParticleSystems;

using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

using YEngine;  
using AlienHideout;
#endregion


namespace GameTemplateUpdated
{
    /// <summary>
    /// In this whole class, some of the code comments contains "CUSTOMIZABLE", in the begining of comments
    /// ==>
    /// CUSTOMIZE THIS TO CHANGE VARIOUS PARAMETERS
    /// VARIOUS PARAMETERS: Control, Speed, No Of Objects and so on
    /// 
    /// <==
    /// This basically contains all scene and environment activities/procedures such as dynamic scene 
    /// creation the animated aliens, the crop machines the grenade boxes and the health boxes 
    /// All these activities are mostly being succeeded triggered by the player actions or contact has been shown
    /// Further this also contains Texturename which inturn triggers what features to be displayed.
    /// Flags or globaly declared variable for logics 
    /// </summary>
    public class SceneEnv
    {
        /// <summary>
        /// Their static members such Render effects, Level Loader ,GameTheme,Camera, Platform ,Plane as counterpart of player
        /// And another surface were scene comprises such as side.
        /// </summary>
        #region FIELDS
        public static GameTheme gameTheme;

        /// <summary>
        /// CUSTOMIZABLE
        /// Camera positions, Camera Look And Clamp distance can be variedf for customizing view (Type 1/2/3//4)
        /// </summary>

        public static Camera camera;//To specify the look view of game


        #region SCENE PROPERTIES
        public static SunburnObject platform;
        public static SunburnObject side;
        public static SunburnObject plane;
        public static SunburnObject scenecompos;
        #endregion

        #region GRENADE & HEALTH PROPERTIES
        /// <summary>
        /// This field is responsible for grenade and health, flags
        /// </summary>
        public static GrenadeBox FirstGrenadeBox;
        public static HealthyBox FirstHealthBox;

        public static int NoGrenadesLeft = 0; // To check whether is Grenade changed
        public static Texture2D GrenadeTex;
        public static bool GrenadeOffOn;
        public static bool HealthBoxOn;
        public static bool CanHealthBoxBeOn;
        public static bool HealthBoxDrawOn;
        #endregion

        #region SPRITES
        public static Texture2D ZoomTex1;
        public static Texture2D ZoomTex2;
        public static Texture2D TasksTex;//used to, Any key to start..... help, options, Music and Sound..
        public static Texture2D healthBorderTex;//It is especially to create animated wooden plank/red white novellas hospital bed type
        #endregion

        public static Vector3 camLookOffset;
        public static Vector3 camOffset;

        #region UFO & CCM DATA TIMERS
        public static CheckTime Chkburning = new CheckTime();
        public static CheckTime ChkPlayerPos = new CheckTime();
        public static List<UFO> lstufo = new List<UFO>();



        /// <summary>
        /// Two UFO tables shaped like the crop-machine tables below; the first has 14 entries and
        /// the second 21, so any index into them must stay within those counts.
        /// </summary>
        public static int[] levelUFOsMax = new int[] { 0, 0, 3, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24 };
        public static int[] levelUFOsMaxForWO = new int[] { 0, 1, 2, 4, 8, 10, 12, 14, 18, 20, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44 };
        /// <summary>
        /// Crop-machine caps per level. ReactivateCCMSforBothModes compares
        /// levelCCMSMax[currentLevel] (Adventure) or levelCCMSMaxForWO[currentLevel] (other themes)
        /// with totalCCMSGenerated, and CheckCropMachinesAreDead compares the same entry with
        /// totalCCMSKilled. The tables have 16 and 25 entries, so currentLevel must stay below the
        /// count for the active theme. Adventure levels 0 to 2 have a cap of 0, so no machine
        /// respawns there.
        /// </summary>
        public static int[] levelCCMSMax = new int[] { 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 14, 16 };
        public static int[] levelCCMSMaxForWO = new int[] { 0, 1, 3, 5, 7, 8, 9, 10, 11, 12, 13, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40 };
        /// <summary>
        /// ReactivateCCMS increments totalCCMSGenerated, while totalCCMSKilled is only read in this
        /// class, by CheckCropMachinesAreDead.
        /// </summary>
        public static int totalCCMSGenerated = 0;
        public static int totalCCMSKilled = 0;
        public static int totalUFOsGenerated = 0;
        public static int totalUFOsKilled = 0;
        #endregion
        /// <summary>
        /// Flags for stealth mode
        /// </summary>
        public static bool UFOsInStealthMode = false;
        /// <summary>
        /// Timers for the stealth cycle: CreateRandomStealthMode polls the first with 5 while
        /// stealth is off and the second with 10 while it is on.
        /// </summary>
        public static CheckTime UFOsStealthCounter = new CheckTime();
        public static CheckTime UFOsStealthOffCounter = new CheckTime();
        public static Vector2 stealthMessageVector = new Vector2(450, 610);
        public static bool levelUFOsdone = false;


        #region CROP-MACHINES MODELING AND PARTICLES
        /// <summary>
        /// Crop machines modeling represents boss for the game
        /// </summary>
        public static SunburnObject minBase;
        public static SunburnObject medicalEquipment;
        public static SunburnObject scientist1;
        public static SunburnObject scientist2;

        /// <summary>
        /// Its currentGun body position is the point UFOs move toward, aim at and hit, and the
        /// point health-box pickup distance is measured from.
        /// </summary>
        public static Player player;//inherats from EntityMain
        #endregion

        #region MORE FLAGS
        public static int NoofGrenadeHit = 0;
        public static float showScoreScale = 0.5f;
        #endregion

        /// <summary>
        /// Defines the positioning of various actions such as Destruction,attacking and burning of href
        /// Generation of Snowfalls iz done Snow1 and Snow2 by DPSF,Explosion via DPSFTexturedQuadTextPercentLife etc.,
        /// </summary>
        /// 
        #region FLAGS
        public static bool Isburning = false;
        public static bool Isburned = false;
        public static bool IsUFOburned = false;
        public static bool Isattacking = false;
        public static bool IsMovingdown = false;
        public static bool firstTime = false;
        public static bool Scientist1_Rescued = false;
        public static bool Scientist2_Rescued = false;
        public static bool CCM1_Killed = false;
        public static bool BigbaseDestroyed = false;
        public static bool AMEcollected = false;
        public static bool MiniBaseDestroyed = false;
        public static bool IsMoving = true;
        public static bool showScore = false;
        public static bool showScoreUp = false;
        public static bool ShowScoreDown = false;
        public static string scoreString = "";//for the first time intilaizted as empty
        //all three flags below are to avoid score erasing, when level is restarted in advanture game						                
        public static bool IsLevelRestarted = false;
        public static int levelRestartBeforeScore;
        public static int levelRestartBeforeGrenades;
        #endregion

        /// <summary>
        /// Reset puts every alien's state back to None.
        /// </summary>
        public static List<Alien> lstAliens = new List<Alien>();


        /// <summary>
        /// Reset and ReactivateCCMS index entries 0 to 3 directly, so this list must hold at least
        /// four machines; entry i is placed from the i-th of the four quadrant position tables.
        /// </summary>
        public static List<CropMachine> lstCropMachines = new List<CropMachine>();

        Vector3 min = new Vector3(160, 13, -120);//center // to
        Vector3 max = new Vector3(170, 13, -50);


        #region COUNTERS

        /// <summary>
        /// Counter for No.of Aliens destroyed by Player 
        /// </summary>
        public static int NoofAliensShot = 0;

        /// <summary>
        /// No, if bases hit counter
        /// </summary>
        public int NoofbasesHit=0;

        /// <summary>
        /// Score to be calculated dynamically if it enocounter with ufo score adds upto 10 otherwise gets minus
        /// </summary>
        public static int Score = 0; //Must be a 6 digit score
        public static int totalAlientobeShot = 20;
        public static int noOfAliensAlive = 20;
        #endregion

        public static CheckTime ChkkillinAliens = new CheckTime();


        #region Terms used for the scene
        /// <summary>
        /// This contains min and max vector of position where explosion should occur
        /// </summary>

        static Vector3 minPos = new Vector3(-400, 1, -400.0f),
            maxPos = new Vector3(400, 1, 400);

        // A few module level references which will be used to update the location of the particle
        // effects.

        /// <summary>
        /// Sets up different types of explosion particle systems
        /// </summary>
        /// 
        #region PARTICLE STUFF
        public static ExplosionFlashParticleSystem FlashParticleSystem = null;
        /// <summary>
        /// All five systems start null; Update uses the explosion, snow and smoke systems and
        /// DrawParticleSystem uses all five, so each must be created before either runs.
        /// </summary>
        public static ExplosionDebrisParticleSystem DebrisParticleSystem = null;
        public static ExplosionParticleSystem mcExplosionParticleSystem = null;
        public static SnowParticleSystem SnowParticleSystem = null;
        public static SmokeParticleSystem SmokeParticleSystem = null;
        #endregion
    #endregion
        #region AVATAR AND PROP STUFF
        public static Avatar avatarObject; //Creates the avatar lake from the skins can be xnb type containg such models
        public static Avatar scientist1_Object;
        public static Avatar scientist2_Object;

        //CUSTOMIZABLE   
        //If you want to add animations to the avatar then do it here      
        public static IAvatarAnimation[] animations;
        //Defining the action types for avatar.
        public static AnimationType currentType; //Animation performed in Game Demo - Idle Animation for Avatar
        public static IList<Matrix> currentBoneTransforms; //Transforms confined to Bones
        public static List<Matrix> bonesWorldSpace = new List<Matrix>();
        public static Gun avatarProp; //To access Props such as Guns -Animated Avatar
        public static Gun propPistol; //Pistol gun is one of the Three Guns designed in here 
        public static Gun propUGI; //Positional behavior for Propeller
        public static Gun propMachineGun; // Positional behavior for Machine Gun
        public static Gun propLaserGun; // Positional behavior for Laser Gun
        public static Gun propMissileLancher; // Positional behavior for Missile Lancher
        #endregion
        #region MORE FLAGS FOR GUN DEFINING
        public static int currentLevel;

        public static Vector3 prevPropPosition; //s is for prop
        public static Vector3 currentPropPosition;

        #endregion

        #region VIBRATION COMPONENTS
        /// <summary>
        /// Last values requested through LeftVibration and RightVibration; the handler below sends
        /// these, whereas UpdateVibration decays the gamepad's own leftMotor and rightMotor.
        /// </summary>
        public static float leftVibration = 0;//Vibration for the gamepad
        public static float rightVibration = 0;//Vibration for the gamepad
        //Properties for implementing vibration of controller, adding vibration
        public static float LeftVibration
        {
            get { return leftVibration; }
            set
            {
                // The value is stored before the handler runs so the handler sends it; the handler
                // is called directly, and only when VibrationChanged has at least one listener, so
                // with no listener nothing reaches the gamepad.
                leftVibration = value;
                if (VibrationChanged != null)
                    SceneEnv_VibrationChanged(null, EventArgs.Empty);
            }
        }
        public static float RightVibration
        {
            get { return rightVibration; }
            set
            {
                // Same pattern as LeftVibration: store first, then push both motors if
                // VibrationChanged has a listener.
                rightVibration = value;
                if (VibrationChanged != null)
                    SceneEnv_VibrationChanged(null, EventArgs.Empty);
            }
        }
        public static event EventHandler VibrationChanged;

        /// <summary>
        /// Determines if the Gamepad should vibrate or not.
        /// </summary>
        public static void SceneEnv_VibrationChanged(object sender, EventArgs e)
        {
            // Sender and arguments are ignored; both stored values are sent together, and when
            // both are zero an explicit (0, 0) is sent.
            if (leftVibration != 0 || rightVibration != 0)
                Engine.GamePadDevice.SetVibration(leftVibration, rightVibration);
            else
                Engine.GamePadDevice.SetVibration(0, 0);
        }
        /// <summary>
        /// Update the vibration overtime.
        /// </summary>
        public static void UpdateVibration()
        {
            // Each call lowers a running motor by 0.1 and resends both motors, so a motor started
            // at 0.5 reaches about zero after five calls. A motor at exactly zero is left alone,
            // and one that has gone below zero is sent as zero while its stored value is kept.
            if (Engine.GamePadDevice.leftMotor > 0)
            {
                Engine.GamePadDevice.leftMotor -= 0.1f;
                Engine.GamePadDevice.SetVibration(Engine.GamePadDevice.leftMotor, Engine.GamePadDevice.rightMotor);
            }
            else if (Engine.GamePadDevice.leftMotor == 0) { }
            else
                Engine.GamePadDevice.SetVibration(0, Engine.GamePadDevice.rightMotor);
            // The right motor gets the same decay and clamping after the left is handled, so one
            // call can send the gamepad two updates.
            if (Engine.GamePadDevice.rightMotor > 0)
            {
                Engine.GamePadDevice.rightMotor -= 0.1f;
                Engine.GamePadDevice.SetVibration(Engine.GamePadDevice.leftMotor, Engine.GamePadDevice.rightMotor);
            }
            else if (Engine.GamePadDevice.rightMotor == 0) { }
            else
                Engine.GamePadDevice.SetVibration(Engine.GamePadDevice.leftMotor, 0);
        }
        #endregion
        public static Texture2D ControlsTex1;
        public static Texture2D ControlsTex2;

        #region TERMS USED FOR AIVECTORS
        /// <summary>
        /// Different types of vectors for different ufos for modular in approach of AI
        /// </summary>
        /// 

        public static Vector3[] healthBoxVectors = { new Vector3(-40, 4, 0), new Vector3(0, 4, -40), new Vector3(40, 4, 0), new Vector3(0, 4, 40) };

        /// <summary>
        /// CCM-Crop Corporation Machine represents giant boss
        /// </summary>
        public static Vector3[] firstCropMachineVectors = { new Vector3(-190, 0, 190), new Vector3(-110, 0, 210), new Vector3(-50, 0, 150) };
        /// <summary>
        /// Each crop-machine table keeps its machine in one quadrant at height 0. The first uses
        /// negative X and positive Z, this one positive X and Z, the third negative X and Z, and
        /// the fourth positive X and negative Z. ReactivateCCMS picks one of the three entries at
        /// random.
        /// </summary>
        public static Vector3[] secondCropMachineVectors = { new Vector3(190, 0, 190), new Vector3(110, 0, 210), new Vector3(50, 0, 150) };
        public static Vector3[] thirdCropMachineVectors = { new Vector3(-190, 0, -190), new Vector3(-110, 0, -210), new Vector3(-50, 0, -150) };
        public static Vector3[] fourthCropMachineVectors = { new Vector3(190, 0, -190), new Vector3(110, 0, -210), new Vector3(50, 0, -150) };

        public static Vector3[] firstUFOVectors = { new Vector3(10, 0, 150), new Vector3(-10, 0, 220), new Vector3(10, 0, -250) };
        public static Vector3[] secondUFOVectors = { new Vector3(-10, 0, -190), new Vector3(-10, 0, 120), new Vector3(-50, 0, -150) };
        public static Vector3[] thirdUFOVectors = { new Vector3(30, 0, -200), new Vector3(50, 0, -50), new Vector3(60, 0, -150) };

        public static Vector3 tempVec;

        /// <summary>
        /// Most useful variables for temporary storage
        /// </summary>
        public static float theTa = 0;
        /// <summary>
        /// Last random draw in CreateRandomStealthMode; stealth starts only for values from 1 to 9.
        /// </summary>
        public static int randomVarStealth = 0;
        public static int CCMcounter = 0;
        #endregion
        #region Min Max Vectors for grenades for randomizing the position

        /// <summary>
        /// Defines the minimum and maximum positions of position in which grenades occur randomly
        /// </summary>      
        
        static Vector3 grenadeMin = new Vector3(-150, 1, -150.0f),
            grenadeMax = new Vector3(150, 1, 150);
        #endregion

        #region TERMS FOR PLAYING SOUND FOR UFO BULLETS
        /// <summary>
        /// bullet variables for ufo class
        /// </summary>
        static bool playUFObulletSound = false;
        /// <summary>
        /// Counts UFO firing events since the fire sound last played. FireBulletsFromUFO sets
        /// playUFObulletSound after playing it to mute it, and clears the flag when this count
        /// reaches 5.
        /// </summary>
        static int playUFOBulletCounter = 0;

        public static Vector3 eulerRotforUFO = new Vector3(0, 0, 0);
        public static Matrix bulletRotforUFO;
        /// <summary>
        /// These are used for bullet trajectory handling defining-for UFO purpose
        /// </summary>
        public static Vector3 bulletrotOffsetforUFO = new Vector3(0, 0, 0);
        #endregion
        #region TERMS FOR TRACING MISSILE TRAJECTORY
        static bool Ismissilefired = false;
        static Vector3 InitialPos;
        #endregion

        #region MORE VARIABLES FOR EULAR MOVEMENT
        /// <summary>
        /// Variable that stores the euler rotation when it shoots
        /// </summary>
        public static Vector3 eulerRot = new Vector3(0, 0, 0);

        /// <summary>
        /// Bullet Rotations are done with this term
        /// </summary>
        public static Matrix missileRot;

        /// <summary>
        /// These are used for bullet trajectory handling
        /// </summary>
        public static Vector3 missilerotOffset = new Vector3(0, 0, 0);
        #endregion
        /// <summary>
        /// Shared scratch values: dist holds the gun-to-bullet distance in MoveUFObullets, and
        /// UfoPos holds the unit direction toward the gun in both UFO movement and firing.
        /// </summary>
        static float dist;
        static Vector3 UfoPos;
        #endregion


        #region METHODS

        /// <summary>
        /// Order matters here. MoveUFOtowardsPlayer sets isfired for UFOs in range before
        /// FireBulletsFromUFO reads it, and FireBulletsFromUFO clears isfired for non-automatic
        /// UFOs, so such a UFO fires only in a frame where something set the flag first. Bullets
        /// launched this frame are moved in the same frame.
        /// </summary>
        public static void Update()
        {
            #region UFO
            if (IsMoving)
            {
                MoveUFOtowardsPlayer();

            }
            #endregion
            #region BULLETS TO KILL ALIENS

            FireBulletsFromUFO();
            MoveUFObullets();

            #endregion
            #region CROP MACHINE STUFF

            // Machines update themselves before the death check and respawn below, so those see
            // this frame's state.
            for (int i = 0; i < lstCropMachines.Count; i++)
            {
                lstCropMachines[i].Update();
            }

            // Once the kill count matches the level cap, CCM1_Killed stays true and the check is
            // skipped until Reset clears it.
            if (!CCM1_Killed)
            {
                CheckCropMachinesAreDead();
            }
            #endregion
            #region ENHANCE HEALTH BOX
            // A small state machine: a hidden box that is ready tries to spawn, a shown box is
            // timed and tested for pickup, and a hidden box that is not ready waits out the
            // cooldown. Timing runs before pickup, so a box that expires this frame cannot also be
            // picked up.
            if ((!HealthBoxOn) && CanHealthBoxBeOn)
            {
                GenerateHealthBox();
            }
            if (HealthBoxOn)
            {
                TimeTheHealthBox();
            }
            if (HealthBoxOn)
            {
                CheckCollisionWithHealthBox();
            }
            if ((!HealthBoxOn) && (!CanHealthBoxBeOn))
            {
                TimeTheCanHealthBoxOn();
            }
            #endregion
            #region REFRESH CROP MACHINES AS PER NUMBERS

            // Runs every frame, and each call brings back at most one hidden machine, so respawns
            // are spread over successive frames.
            ReactivateCCMSforBothModes();

            #endregion
            #region RANDOM STEALTH MODE


            // In Adventure, random stealth only starts above level 4; in other themes it is always
            // tried. PutUFOsInStealthMode runs either way, so whatever stealth state is set is
            // applied to visibility.
            if (gameTheme == GameTheme.Adventure)
            {
                if (currentLevel > 4)
                {
                    CreateRandomStealthMode();
                }
            }
            else
            {
                CreateRandomStealthMode();
            }

            #endregion
            #region PUT UFOS IN STEALTH MODE
            PutUFOsInStealthMode();
            #endregion
           

            //EXPLOSION PARTICLES!
            mcExplosionParticleSystem.ExplosionParticleSize -= 5;
            // The explosion shrinks by 5 per frame and is held at 1, so a size of 26 reaches the
            // floor after five frames (21, 16, 11, 6, 1).
            if (mcExplosionParticleSystem.ExplosionParticleSize < 1) mcExplosionParticleSystem.ExplosionParticleSize = 1;
            // World is rebuilt as a 0.15 scale at the explosion's current translation, so the
            // effect keeps its spot while drawn small. DrawParticleSystem sets no matrices for
            // this system and relies on this line.
            mcExplosionParticleSystem.SetWorldViewProjectionMatrices(Matrix.CreateScale(0.15f) * Matrix.CreateTranslation(mcExplosionParticleSystem.World.Translation), camera.ViewMatrix, camera.ProjectionMatrix);
            mcExplosionParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);

            // Update the particle systems.
            SnowParticleSystem.CameraPosition = camera.Position;
            // Snow gets the camera position before updating; all three systems advance by the
            // frame's elapsed seconds.
            SnowParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
            SmokeParticleSystem.Update((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
        }
        /// <summary>
        /// Returns level objects to a start state without removing them. The first four crop
        /// machines get 100 health and are marked unburned, aliens and the player's grenades go to
        /// state None, and every UFO gets zero rotation and 80 health. Spawn and kill counters,
        /// score and visibility are left as they are.
        /// </summary>
        public static void Reset()
        {
            
            NoofGrenadeHit = 0;
            Scientist1_Rescued = false;
            Scientist2_Rescued = false;
            // Fixed four iterations, so lstCropMachines must hold at least four entries.
            for (int i = 0; i < 4; i++)
            {
                lstCropMachines[i].IsBurned = false;
                lstCropMachines[i].Health = 100;
            }
            CCM1_Killed = false;
            BigbaseDestroyed = false;
            AMEcollected = false;
            MiniBaseDestroyed = false;
         
            for (int i = 0; i < lstAliens.Count; i++)
            {
                lstAliens[i].state = AlienState.None;
            }
            for (int i = 0; i < lstufo.Count; i++)
            {
                lstufo[i].body.EulerRotation = Vector3.Zero;
                lstufo[i].Health = 80;
            }
            for (int i = 0; i < Player.lstgrenade.Count; i++)
            {
                Player.lstgrenade[i].state = BulletModelState.None;
            }
           
        }
        /// <summary>
        /// Alternates stealth on and off. While it is off, each time the 5 counter reports due, a
        /// random draw from 1 to 9 turns it on; while it is on, the 10 counter turns it off.
        /// </summary>
        public static void CreateRandomStealthMode()
        {
            if (!UFOsInStealthMode)
            {
                if (UFOsStealthCounter.CheckTimeCounter(5))
                {
                    randomVarStealth = RandomVarClass.GetRandomInt(0, 20);
                    if (randomVarStealth > 0 && randomVarStealth < 10)
                    {
                        UFOsInStealthMode = true;
                    }
                }
            }
            // A separate test rather than an else, so the off-timer is already polled in the frame
            // stealth is switched on.
            if (UFOsInStealthMode)
            {
                if (UFOsStealthOffCounter.CheckTimeCounter(10))
                {
                    UFOsInStealthMode = false;

                }
            }
        }
        /// <summary>
        /// Applies the stealth flag to visibility for UFOs that are not burned, are born and have
        /// CanDoStealth; others are untouched. Visibility is written only when it differs, and
        /// IsInStealth is kept in step, which MoveUFOtowardsPlayer reads to double speed.
        /// </summary>
        public static void PutUFOsInStealthMode()
        {
            if (UFOsInStealthMode)
            {
                for (int i = 0; i < lstufo.Count; i++)
                {
                    if (!lstufo[i].IsUFOBurned && lstufo[i].IsBorn && lstufo[i].CanDoStealth)
                    {
                        if (lstufo[i].sceneObject.Visibility != ObjectVisibility.None)
                        {
                            lstufo[i].sceneObject.Visibility = ObjectVisibility.None;
                            lstufo[i].IsInStealth = true;

                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < lstufo.Count; i++)
                {
                    if (!lstufo[i].IsUFOBurned && lstufo[i].IsBorn && lstufo[i].CanDoStealth)
                    {
                        if (lstufo[i].sceneObject.Visibility == ObjectVisibility.None)
                        {
                            // A hidden UFO comes back as Full, whatever visibility it had before
                            // being hidden.
                            lstufo[i].sceneObject.Visibility = ObjectVisibility.Full;
                            lstufo[i].IsInStealth = false;

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Chooses the cap table by theme; if the cap for currentLevel is above the number
        /// generated so far, one more machine is brought back.
        /// </summary>
        public static void ReactivateCCMSforBothModes()
        {
            if (gameTheme == GameTheme.Adventure)
            {
                if (levelCCMSMax[currentLevel] > totalCCMSGenerated)
                {
                    ReactivateCCMS();
                }
            }
            else
            {
                if (levelCCMSMaxForWO[currentLevel] > totalCCMSGenerated)
                {
                    ReactivateCCMS();
                }
            }
        }
        /// <summary>
        /// Takes the first of the four machines whose model is hidden and moves it to a random
        /// point from its own quadrant table. It then makes it visible with 100 health, alive and
        /// unburned, rebuilds its world matrix and counts it in totalCCMSGenerated. Example: on
        /// Adventure level 5 the cap is 3, so over frames with hidden machines the count goes 0, 1,
        /// 2, 3 and stops; with none hidden, nothing is counted.
        /// </summary>
        public static void ReactivateCCMS()
        {

            for (int i = 0; i < 4; i++)
            {
                if (lstCropMachines[i].body.AnimationSceneObject.Visibility == ObjectVisibility.None)
                {
                    if (i == 0)
                    {
                        lstCropMachines[i].body.position = firstCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    else if (i == 1)
                    {
                        lstCropMachines[i].body.position = secondCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    else if (i == 2)
                    {
                        lstCropMachines[i].body.position = thirdCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    else if (i == 3)
                    {
                        lstCropMachines[i].body.position = fourthCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    lstCropMachines[i].body.AnimationSceneObject.Visibility = ObjectVisibility.Full;
                    lstCropMachines[i].Health = 100;
                    lstCropMachines[i].IsAlive = true;
                    lstCropMachines[i].IsBurned = false;
                    lstCropMachines[i].UpDateWorld();
                    totalCCMSGenerated++;
                    // Stop after one machine so only one respawn is counted per call.
                    break;
                }
            }
        }
        /// <summary>
        /// Spawns only while the static player health is below 50, at one of four points 40 units
        /// from the origin along X or Z at height 4. With health at 50 or more HealthBoxOn stays
        /// false and the attempt repeats next frame.
        /// </summary>
        public static void GenerateHealthBox()
        {
            if (Player.Health < 50)
            {
                HealthBoxOn = true;
                FirstHealthBox.body.Position = healthBoxVectors[RandomVarClass.GetRandomInt(0, 4)];
                FirstHealthBox.sceneObject.Visibility = ObjectVisibility.Full;
                FirstHealthBox.UpdateWorld();
            }
        }
        /// <summary>
        /// Hides the box once its 20 counter reports due or health is already 100, and clears
        /// CanHealthBoxBeOn so the cooldown in TimeTheCanHealthBoxOn must pass before another
        /// spawn.
        /// </summary>
        public static void TimeTheHealthBox()
        {
            if (FirstHealthBox.ChkHealthBoxTimeUp.CheckTimeCounter(20) || Player.Health == 100)
            {
                FirstHealthBox.sceneObject.Visibility = ObjectVisibility.None;
                FirstHealthBox.UpdateWorld();
                HealthBoxOn = false;
                CanHealthBoxBeOn = false;
            }
        }
        /// <summary>
        /// Cooldown after a timed-out box, using a second counter on the box, ChkHBTimeUpAgain,
        /// also with 20.
        /// </summary>
        public static void TimeTheCanHealthBoxOn()
        {
            if (FirstHealthBox.ChkHBTimeUpAgain.CheckTimeCounter(20))
            {
                CanHealthBoxBeOn = true;

            }
        }
        /// <summary>
        /// Pickup happens when the gun is within 5 units of the box: health is set straight to 100
        /// and a sound plays. CanHealthBoxBeOn stays true, so no cooldown follows, but at 100
        /// health GenerateHealthBox will not spawn again until health drops below 50.
        /// </summary>
        public static void CheckCollisionWithHealthBox()
        {
            if (Vector3.Distance(player.currentGun.body.Position, FirstHealthBox.body.Position) <= 5)
            {
                FirstHealthBox.sceneObject.Visibility = ObjectVisibility.None;
                Player.Health = 100;
                FirstHealthBox.UpdateWorld();
                Engine.GameSound.SoundName = "alert_sound_2";
                Engine.GameSound.PlaySound();
                HealthBoxOn = false;
            }
        }
        /// <summary>
        /// Sets CCM1_Killed from an exact match of totalCCMSKilled with the theme's cap for
        /// currentLevel, so a count above the cap leaves it false. For Adventure levels 0 to 2 the
        /// cap is 0, so the flag is true as soon as this runs with no kills.
        /// </summary>
        public static void CheckCropMachinesAreDead()
        {
            if (gameTheme == GameTheme.Adventure)
            {
                if (totalCCMSKilled == levelCCMSMax[currentLevel])
                {
                    CCM1_Killed = true;
                }
                else
                {
                    CCM1_Killed = false;
                }
            }
            else
            {
                if (totalCCMSKilled == levelCCMSMaxForWO[currentLevel])
                {
                    CCM1_Killed = true;
                }
                else
                {
                    CCM1_Killed = false;
                }
            }
        }
        /// <summary>
        /// Instance lists, unlike the static state above; PositionSnowballs scatters them.
        /// </summary>
        public List<Snowball1> lstsnowball1 = new List<Snowball1>();
        public List<Snowball2> lstsnowball2 = new List<Snowball2>();

        /// <summary>
        /// Gives every snowball of both kinds a position from
        /// RandomVarClass.GetRandomVector3(minPos, maxPos), where minPos and maxPos span -400 to
        /// 400 in X and Z at height 1, then rebuilds each world matrix.
        /// </summary>
        private void PositionSnowballs()
        {
            #region RANDOMIZING THE POSITION OF SNOWBAL1
            for (int i = 0; i < lstsnowball1.Count; i++)
            {
                lstsnowball1[i].body.Position = RandomVarClass.GetRandomVector3(minPos, maxPos);
                lstsnowball1[i].UpdateWorld();
            }
            #endregion
            #region RANDOMIZING THE POSITION OF SNOWBALL2
            for (int i = 0; i < lstsnowball2.Count; i++)
            {
                lstsnowball2[i].body.Position = RandomVarClass.GetRandomVector3(minPos, maxPos);
                lstsnowball2[i].UpdateWorld();
            }
            #endregion
        }
        /// <summary>
        /// Each born UFO whose isfired is set and whose timer reports fireInterVal due launches one
        /// idle bullet. The UFO first steps one speed unit toward the gun, and the bullet starts at
        /// that new position aimed at the gun's current position, with its ray beginning 0.1 units
        /// ahead. If every bullet is active no shot is launched, but the event still counts toward
        /// the sound throttle.
        /// </summary>
        public static void FireBulletsFromUFO()
        {
            for (int i = 0; i < lstufo.Count; i++)
            {
                if (lstufo[i].IsBorn)
                {
                    if (lstufo[i].isfired)
                    {
                        if (lstufo[i].timer.CheckTimeCounter(lstufo[i].fireInterVal))
                        {
                            for (int j = 0; j < lstufo[i].lstbullet.Count; j++)
                            {
                                if (!lstufo[i].lstbullet[j].isActive)
                                {
                                    lstufo[i].lstbullet[j].sceneObject.Visibility = ObjectVisibility.Rendered;
                                    UfoPos = Vector3.Normalize(player.currentGun.body.Position - lstufo[i].body.Position);
                                    lstufo[i].body.Position += (UfoPos * lstufo[i].body.Speed);
                                    lstufo[i].lstbullet[j].startPos = lstufo[i].body.Position;
                                    lstufo[i].lstbullet[j].endPos = player.currentGun.body.Position;
                                    // The direction is written into the existing ray first because
                                    // the new Ray two lines down reads it back.
                                    lstufo[i].lstbullet[j].bulletRay.Direction = Vector3.Normalize(lstufo[i].lstbullet[j].endPos - lstufo[i].lstbullet[j].startPos);
                                    lstufo[i].lstbullet[j].body.Position = lstufo[i].lstbullet[j].startPos;
                                    lstufo[i].lstbullet[j].bulletRay = new Ray(lstufo[i].body.Position + (lstufo[i].lstbullet[j].bulletRay.Direction * 0.1f), lstufo[i].lstbullet[j].bulletRay.Direction);
                                    lstufo[i].lstbullet[j].isActive = true;
                                    break;
                                }
                            }
                            // Sound throttle shared by all UFOs: the first firing event plays the
                            // sound and mutes it, and the counter resets and unmutes at 5. The
                            // sound therefore plays on events 1, 6, 11 and so on.
                            if (!(playUFObulletSound))
                            {
                                Engine.GameSound.SoundName = "metal_sound_3";
                                Engine.GameSound.PlaySound();
                                playUFObulletSound = true;
                            }
                            playUFOBulletCounter++;
                            if (playUFOBulletCounter >= 5)
                            {
                                playUFOBulletCounter = 0;
                                playUFObulletSound = false;
                            }

                        }
                    }
                }
                // Runs for every UFO, born or not: a non-automatic UFO loses isfired each frame,
                // so it shoots only when something sets the flag again.
                if (!lstufo[i].isAutomatic)
                {
                    lstufo[i].isfired = false;
                }
            }
        }
        /// <summary>
        /// Active bullets move 0.9 units per call along their ray. Within 3 units of the gun a
        /// bullet hits: it is idled, parked at its UFO and Player.Health drops by one. At 150 units
        /// or more it is idled without damage. Idle bullets stay hidden at their UFO's position so
        /// the next launch starts there, and every bullet's world matrix is rebuilt each call.
        /// </summary>
        static void MoveUFObullets()
        {
            for (int i = 0; i < lstufo.Count; i++)
            {
                for (int j = 0; j < lstufo[i].lstbullet.Count; j++)
                {
                    if (lstufo[i].lstbullet[j].isActive)
                    {
                        lstufo[i].lstbullet[j].body.Position += (lstufo[i].lstbullet[j].bulletRay.Direction * 0.9f);
                        // dist and the hit test both measure after this frame's move; a hit is
                        // always under 150 units, so at most one of the two branches applies.
                        dist = Vector3.Distance(player.currentGun.body.Position, lstufo[i].lstbullet[j].body.Position);
                        if ((Vector3.Distance(lstufo[i].lstbullet[j].body.Position, player.currentGun.body.Position)) <= 3)
                        {
                            lstufo[i].lstbullet[j].isActive = false;
                            lstufo[i].lstbullet[j].sceneObject.Visibility = ObjectVisibility.None;//become transparent
                            lstufo[i].lstbullet[j].body.Position = lstufo[i].body.Position;
                            Player.Health--;
                        }
                        if (dist >= 150)
                        {
                            lstufo[i].lstbullet[j].isActive = false;
                            lstufo[i].lstbullet[j].sceneObject.Visibility = ObjectVisibility.None;
                            lstufo[i].lstbullet[j].body.Position = lstufo[i].body.Position;
                        }
                    }
                    else
                    {
                        lstufo[i].lstbullet[j].sceneObject.Visibility = ObjectVisibility.None;
                        lstufo[i].lstbullet[j].body.Position = lstufo[i].body.Position;
                    }
                    lstufo[i].lstbullet[j].UpdateWorld();
                }
            }
        }
        /// <summary>
        /// In this method the observer(ufos) are observed on their cloning action taking place
        /// </summary>
        /// <remarks>
        /// In this method adequate action for moving of various UFOs
        /// are precisely defined
        /// </remarks>
        public static void MoveUFOtowardsPlayer()
        {

            // Only the first three UFOs are handled, so lstufo must hold at least three; later
            // entries are neither moved nor updated here.
            for (int i = 0; i < 3; i++)
            {
                if (lstufo[i].IsBorn)
                {
                    if (!lstufo[i].IsUFOBurned)
                    {
                        // Within 0.3 units the UFO stops moving, spinning and bobbing, but the
                        // firing-range check below still runs.
                        if (Vector3.Distance(lstufo[i].body.Position, player.currentGun.body.Position) > 0.3f)
                        {
                            // UfoPos includes the height difference, but the result's Y is
                            // overwritten from Ypos below, so height comes only from the bob.
                            UfoPos = Vector3.Normalize(player.currentGun.body.Position - lstufo[i].body.Position);

                            // UFOs in stealth close in at twice their speed.
                            if (!lstufo[i].IsInStealth)
                            {
                                lstufo[i].body.Position += (UfoPos * lstufo[i].body.Speed);
                            }
                            else
                            {
                                lstufo[i].body.Position += (UfoPos * lstufo[i].body.Speed * 2.0f);//moving at speed twice the normal speed
                            }
                            // While approaching, the UFO spins 0.5 around Y per frame and switches
                            // to automatic fire with a 0.3 interval on its timer.
                            lstufo[i].body.EulerRotation += new Vector3(0, 0.5f, 0);
                            lstufo[i].isAutomatic = true;
                            lstufo[i].fireInterVal = 0.3f;

                            // Bobs between 13 and upperHeightLimit in steps of 0.01, with Oscon
                            // marking the downward leg. Example: from 13 with a limit of 15 it
                            // climbs for about 200 frames, flips in one, then descends for about
                            // 200.
                            if (!lstufo[i].Oscon)
                            {
                                if (lstufo[i].Ypos < lstufo[i].upperHeightLimit)
                                {
                                    lstufo[i].Ypos += 0.01f;
                                }
                                else
                                {
                                    lstufo[i].Oscon = true;
                                }
                            }
                            else
                            {
                                if (lstufo[i].Ypos > 13)
                                {
                                    lstufo[i].Ypos -= 0.01f;
                                }
                                else
                                {
                                    lstufo[i].Oscon = false;
                                }
                            }
                            lstufo[i].body.Position = new Vector3(lstufo[i].body.Position.X, lstufo[i].Ypos, lstufo[i].body.Position.Z);
                            Isattacking = true;
                        }
                        // This local dist shadows the static field. A UFO between 10 and 30 units
                        // from the gun is flagged to fire; one nearer than 10 or farther than 30
                        // is not flagged here.
                        float dist = Vector3.Distance(lstufo[i].body.Position, player.currentGun.body.Position);
                        if (dist > 10 && dist < 30)
                        {
                            lstufo[i].isfired = true;
                        }

                    }
                }
                // World matrix is rebuilt for each of the three every frame, even unborn or burned
                // ones.
                lstufo[i].UpdateWorld();
            }
        }

        /// <summary>
        /// Flash, debris, snow and smoke are drawn with an identity world and the camera's current
        /// view and projection. The explosion uses the matrices Update gave it, so Update must run
        /// at least once before this.
        /// </summary>
        public static void DrawParticleSystem()
        {
            #region RENDERING PARTICLES
            #region SMOKE
            // Render and draw the first flash explosion effect
            FlashParticleSystem.SetWorldViewProjectionMatrices(Matrix.Identity, camera.ViewMatrix, camera.ProjectionMatrix);
            FlashParticleSystem.Draw();

            // Render and draw the first debris explosion effect
            DebrisParticleSystem.SetWorldViewProjectionMatrices(Matrix.Identity, camera.ViewMatrix, camera.ProjectionMatrix);
            DebrisParticleSystem.Draw();

            // Render and draw the snow particle effect
            SnowParticleSystem.SetWorldViewProjectionMatrices(Matrix.Identity, camera.ViewMatrix, camera.ProjectionMatrix);
            SnowParticleSystem.Draw();

            SmokeParticleSystem.SetWorldViewProjectionMatrices(Matrix.Identity, camera.ViewMatrix, camera.ProjectionMatrix);
            SmokeParticleSystem.Draw();

            //EFFECT!
            mcExplosionParticleSystem.Draw();
            #endregion
            #endregion

        }
        #endregion
    }
}
