/*
 * Sets up and tears down the game's graphics, lighting, content and player avatar. The constructor
 * fixes a 1280x720 back buffer, adds the gamer-services and splash-screen components, and builds
 * the lighting scene interface, with a collision manager and frame buffers registered on it.
 * LoadContent runs the engine, level and menu loaders, then builds the player, avatar animations,
 * textures, audio, video and light rig, and starts in the SunburnScreen state. Avatars load
 * asynchronously: LoadAvatar starts a fetch, and its callback builds an AvatarRenderer or falls
 * back to a random one. Much of this state is shared through static fields on Engine and SceneEnv
 * rather than through this class.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using DPSF;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Threading;
using Microsoft.Xna.Framework.Media;
using GameTemplateUpdated;
using YEngine;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Collision;

#endregion

namespace AlienHideout
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    /// 

    public partial class TemplateGame : Microsoft.Xna.Framework.Game
    {
        #region Constant

        private const float worldScale = 0.1f;
        private const float moveScale = 100.0f;

        private const string userPreferencesFile = "UserPreferences.xml";

        #endregion
        # region

        /// <summary>
        /// Lighting objects: the manager and scene interface are created in the constructor, and
        /// the scene interface hosts the collision manager and owns the frame buffers.
        /// </summary>
        SynapseGaming.LightingSystem.Core.LightingSystemManager lightingSystemManager;
        SynapseGaming.LightingSystem.Core.SceneInterface sceneInterface;
        SynapseGaming.LightingSystem.Editor.LightingSystemEditor editor;
        SynapseGaming.LightingSystem.Core.SceneState sceneState;
        SynapseGaming.LightingSystem.Core.FrameBuffers frameBuffers;
        SynapseGaming.LightingSystem.Core.SceneEnvironment environment;
        SynapseGaming.LightingSystem.Core.LightingSystemPreferences preferences;
        SynapseGaming.LightingSystem.Rendering.SplashScreenGameComponent splashScreenGameComponent;
        SynapseGaming.LightingSystem.Rendering.HighDynamicRangePostProcessor hdr;
        BlendState blendSubtract;
        SamplerState samplerState;


        #endregion

        #region BasicMembers
        GraphicsDeviceManager graphics;
        GraphicsDevice device;
        Camera camera;

        SpriteFont menuFont, screenFont, fpsFont, helpWindowFont, howToPlayFont, bigFont;
        FontManager fntMgr;

        KeyboardDevice keyboardDevice;
        GamepadDevice gamePadDevice;
        LevelManager levelManager;
        Level level1;
        #endregion



        #region Loading

        /// <summary>
        /// Fields for loading content on a background thread, with a message and a flag that the
        /// loader can report back through.
        /// </summary>
        Thread loadingContentThread = null;
        string threadMessage = string.Empty;
        bool threadFlag = false;
        GamepadDevice gamePadDevice1;
        GamepadDevice gamePadDevice2;
        GamepadDevice gamePadDevice3;
        GamepadDevice gamePadDevice4;

        #endregion

        float RotationAngle;

         //Vibrartion
        private event EventHandler VibrationChanged;

        // The Hud textures
        Texture2D backGroundTexture;
        /// <summary>
        /// HUD, map, minigame, shop and ammunition textures, filled in LoadContent or by other
        /// loaders.
        /// </summary>
        Texture2D controlBackground, Mapscreen, HUD_backgroundTex, HUD_Time_backgroundTex, MinigameScreenTex, CharacterblinkTex, shopBackGround, ammunoTex;

        // Loading Files
        Vector2 loadingTextPos;
        Texture2D loadingTex;

        // Buttons and other images
        Texture2D buttonTexture_A;
        Texture2D buttonTexture_B;
        Texture2D buttonTexture_X;
        Texture2D buttonTexture_Y;
        Rectangle rectangle;

        // Audio
        Sound gameAudio;

        //Video
        VideoPlayer videoPlayer;
        Video myLogoVideo;

        //enums
        GamePlayState gameState;

        string trailModeMsg;
        string trailModeMsg1;
        #region Declaration

        GamePadState gamePadState;
        Boolean gameHasControl = false;
        Boolean executeOnce;
        bool flashScreenDisplayed;
        bool loaded;

        // Flags and Other parameters

        bool pausedForGuide;
        bool pausedForConnectionLost;
        bool Isinitialized;
        bool isfirsttime;
        bool isDrawTrasitionTexture = false;
        bool highestReached;
        bool trailOnce;
        bool isTransition;

        float bgLayerDepth;
        Color bgcolor;
        Texture2D transitionTexture;
        Texture2D Objscreen;
        Texture2D transitionTexture1;

        /// <summary>
        /// Arrows currently tracked by the game; starts empty.
        /// </summary>
        List<Arrow> lstarrow = new List<Arrow>();
        Player player;
        Base Base1 = new Base();
        SceneEnv sceneEnv = new SceneEnv();
        FrameRateCounter fps;
        string levelEndScreenText = null;

        /// <summary>
        /// HUD boxes in pixel coordinates of the 1280x720 back buffer set in the constructor.
        /// </summary>
        Rectangle healthBoxDrawRectangle = new Rectangle(150, 440, 50, 50);
        Rectangle grenadeBoxDrawRectangle = new Rectangle(150, 500, 50, 50);
        Vector2 grenadesDrawVec = new Vector2(240, 500);
        Rectangle zoomBoxDrawRectangle = new Rectangle(1050, 200, 100, 100);
        Rectangle taskBoxDrawRectangle = new Rectangle(1050, 100, 100, 100);
        /// <summary>
        /// Bounds of plus or minus 10000 units on every axis.
        /// </summary>
        Vector3 minPos = new Vector3(-10000f, -10000f, -10000f);
        Vector3 maxPos = new Vector3(10000f, 10000f, 10000f);

        #endregion

        #region Added Members
        CollisionManager collisionManager;

        SkyBox skybox;

        /// <summary>
        /// Starts at two minutes: TimeSpan takes hours, minutes and seconds in that order.
        /// </summary>
        TimeSpan totalTime = new TimeSpan(0, 2, 0);
        Random random = new Random();
        Scene lightRig;
        SceneEnvironment env;

        /// <summary>
        /// Running timer that starts from zero.
        /// </summary>
        TimeSpan timer = TimeSpan.Zero;

        # endregion

        bool isPausedForObjectives = false;

        #region Fields required for shop texture and other stuff

        Matrix world;
        Vector2 pricePos; // Fixes grenades cost textual part in shop
        Vector2 tabPos;
        Vector2 pos, armtab;
        Rectangle rect;
        bool isMoveTex = false;

        #endregion

        // filed for Level1 end screeen
        Texture2D Levelendscreen,introScreenTex;

        //Blink
        bool blinkEnabled = false, stealthBlink =false;

        int counterStealth = 0;

        // fields for information and other strings
        List<Vector2> lstTargetpoints = new List<Vector2>()
       {
            new Vector2(101.5f,120.5f),
            new Vector2(276.5f,164.5f),
            new Vector2(207.5f,279.5f),
            new Vector2(418.5f,257.5f),
            new Vector2(498.5f,450.5f),
            new Vector2(641.5f,300.5f),
            new Vector2(652.5f,440.5f),
            new Vector2(795.5f,485.5f),
            new Vector2(913.5f,393.5f),
            new Vector2(1068.5f,382.5f),
            new Vector2(1068.5f,558.5f),
            new Vector2(1190.5f,619.5f)
    };

        Vector2 PlayerMinigamePos;
        Vector2 CharacterblinkPos;

        Vector3 cameralookatstartpoint, camerastartpoint, midpoint;
        bool cameraPosZoomed = false;

        // Object in level which needs to be checked when time is up        
        CheckTime checkLevelEndedTime = new CheckTime();

        /// <summary>
        /// Builds the objects that must exist before the device is created: the graphics manager,
        /// the components and the lighting scene interface.
        /// </summary>
        public TemplateGame()
            : base()
        {
            // The graphics device manager has to be created in the constructor so that XNA can
            // build the device from it before Initialize runs.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Gamer services must run for Guide, signed-in gamers and avatar descriptions to work.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = false;
            // Vertical sync is off, so Draw is not capped to the display refresh rate.
            graphics.SynchronizeWithVerticalRetrace = false;
            // Hooks device creation so the presentation parameters can be changed before the
            // device exists.
            graphics.PreparingDeviceSettings +=
                    new EventHandler<PreparingDeviceSettingsEventArgs>(PrepareDeviceSettings);

            // Shows the Sunburn splash screen as a game component.
            splashScreenGameComponent = new SplashScreenGameComponent(this, graphics);
            Components.Add(splashScreenGameComponent);

            // The lighting manager registers with the game's Services and loads through the game's
            // Content.
            lightingSystemManager = new LightingSystemManager(Services, Content);
            sceneState = new SceneState();
            samplerState = new SamplerState();
            sceneInterface = new SceneInterface(graphics);
            sceneInterface.CreateDefaultManagers(false);

            // Collision is handled by a manager added to the scene interface, so it runs with the
            // other scene managers.
            collisionManager = new CollisionManager(graphics, sceneInterface);

            sceneInterface.AddManager(collisionManager);

            //in this edition the frame buffers are no longer automatically generated by the lighting manager and
            //are instead handles explicitly by the scene interface
            
            frameBuffers = new FrameBuffers(graphics, DetailPreference.High, DetailPreference.Medium);

            // Giving the frame buffers to the resource manager puts their lifetime under the scene
            // interface's resource handling.
            sceneInterface.ResourceManager.AssignOwnership(frameBuffers);

            // Hides the on-screen statistics overlay.
            sceneInterface.ShowStatistics = false;
        }

        private void PrepareDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // Leaves it to the platform whether back-buffer contents survive a switch of render
            // target.
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PlatformContents;
        }

        /// <summary>
        /// Passes the newly signed-in gamer to LoadAvatar.
        /// </summary>
        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            LoadAvatar(e.Gamer);
        }

        /// <summary>
        /// Starts an asynchronous avatar fetch for the gamer, which completes in
        /// LoadAvatarDescription. If no renderer exists it fetches directly. If the renderer exists
        /// but has been disposed, the old avatar object is first removed from the avatar manager. A
        /// live, undisposed renderer is left as is.
        /// </summary>
        void LoadAvatar(Gamer gamer)
        {

            if(Engine.avatarRenderer == null)
            {
                UnloadAvatar();
                AvatarDescription.BeginGetFromGamer(gamer, LoadAvatarDescription, null);
            }
            if (Engine.avatarRenderer != null && Engine.avatarRenderer.IsDisposed)
            {
                sceneInterface.AvatarManager.Remove(SceneEnv.avatarObject);
                AvatarDescription.BeginGetFromGamer(gamer, LoadAvatarDescription, null);
            }
        }

        /// <summary>
        /// Callback for the async avatar fetch, which ends the request and stores the description
        /// on Engine.
        /// </summary>
        void LoadAvatarDescription(IAsyncResult result)
        {
            // Get the avatar description.
            Engine.avatarDescription = AvatarDescription.EndGetFromGamer(result);

            // An invalid description, for example from a gamer without an avatar, falls through to
            // a random avatar.
            if (Engine.avatarDescription.IsValid)
            {
                // Create a new AvatarRenderer with that description.
                Engine.avatarRenderer = new
                AvatarRenderer(Engine.avatarDescription);
                // The renderer takes camera.ProjectionMatrix, so the camera must be set before
                // this callback runs.
                Engine.avatarRenderer.Projection = camera.ProjectionMatrix;
                AddAvatar();
            }
            else
            {
                // Otherwise generate a random avatar.
                LoadRandomAvatar();
            }
        }

        /// <summary>
        /// Disposes any current renderer, then builds and adds an avatar from a random description
        /// with the camera's projection.
        /// </summary>
        void LoadRandomAvatar()
        {
            UnloadAvatar();

            Engine.avatarDescription = AvatarDescription.CreateRandom();
            Engine.avatarRenderer = new AvatarRenderer(Engine.avatarDescription);
            Engine.avatarRenderer.Projection = camera.ProjectionMatrix;
            AddAvatar();
        }

        /// <summary>
        /// Does nothing if no renderer exists. Otherwise it swaps in a random description, disposes
        /// the renderer and nulls it, so LoadAvatar's null check then starts a fresh fetch.
        /// </summary>
        void UnloadAvatar()
        {
            if (Engine.avatarRenderer != null)
            {
                Engine.avatarDescription = AvatarDescription.CreateRandom();
                Engine.avatarRenderer.Dispose();
                Engine.avatarRenderer = null;
            }
        }


        /// <summary>
        /// Always plays GunIdle.
        /// </summary>
        void PlayRandomIdle()
        {
            PlayAnimation(AnimationType.GunIdle);
        }

        /// <summary>
        /// Casts the animation type to an int to index SceneEnv.animations, so AnimationType values
        /// must line up with the 16 slots filled in LoadAvatarAnimations. It takes that animation's
        /// bone transforms, rewinds it to zero and records it as current.
        /// </summary>
        void PlayAnimation(AnimationType animation)
        {
            SceneEnv.currentBoneTransforms = SceneEnv.animations[(int)animation].BoneTransforms;
            SceneEnv.animations[(int)animation].CurrentPosition = TimeSpan.Zero;
            
            // Remember which animation we need to play.
            SceneEnv.currentType = animation;
        }


        #region Added Functions
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // In XNA the base call initializes the registered components and then calls
            // LoadContent.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load the engine and related
            LoadEngine();
            // The engine loads first because everything below uses Engine.Content, Engine.Services
            // and Engine.GraphicsDevice.
            LoadLevelManager();
            LoadMenu();
            // The player is built from level1[1], so level1 must be set by the loading calls
            // above.
            player = new Player(level1[1]);
            // Starting camera offsets; they are replaced further down this method.
            player.camOffset = new Vector3(6.0f, 4f, 0f);
            player.camLookOffset = new Vector3(0f, 3.0f, 0);
            player.Position = new Vector3(0f, 0f, 0f);
            if (player != null)
            {
                // Updates the avatar's world transform from the position just set.
                player.UpdatePlayerAvatarWorld();
            }
            // The animations read player.pistol, so this must follow the player's construction.
            LoadAvatarAnimations();
            LoadAssets();

            Engine.camera = camera;
            // The player and SceneEnv take the camera from Engine.Services, not from this class's
            // field.
            player.camera = Engine.Services.GetService<Camera>();
            SceneEnv.camera = Engine.Services.GetService<Camera>();
            SceneEnv.player = player;
            // A default GameTime gives the player zero times until real frame timing reaches it.
            player.gametime = new GameTime();

            // HUD and screen textures load through Engine.Content rather than the game's own
            // Content.
            HUD_backgroundTex = Engine.Content.Load<Texture2D>("Content/Textures/aa_score_button_v001");
            HUD_Time_backgroundTex = Engine.Content.Load<Texture2D>("Content/Textures/aa_time_button_v001");
            shopBackGround = Engine.Content.Load<Texture2D>("Content/shoping screen/aa_shopingscreen");
            Mapscreen = Engine.Content.Load<Texture2D>("Content/Textures/aa_mappath_v001 copy");
            MinigameScreenTex = Engine.Content.Load<Texture2D>("Content/Textures/aa_mappath_v004");
            CharacterblinkTex = Engine.Content.Load<Texture2D>("Content/Textures/aa_character_blink_v001");


            // Load for XBox360
            buttonTexture_Y = Engine.Content.Load<Texture2D>("Content/Buttons/Y");
            buttonTexture_A = Engine.Content.Load<Texture2D>("Content/Buttons/A"); 

            
            // Loads the game's audio.
            LoadAudio();  
            
            Objscreen = Engine.Content.Load<Texture2D>("Content/Textures/aa_aliengame_messagebox");
            transitionTexture = Engine.Content.Load<Texture2D>("Content/Textures/transition1");
            transitionTexture1 = Engine.Content.Load<Texture2D>("Content/Textures/greyTransitionTex");


            // Both coordinates come from the viewport width with integer division: at 1280 wide,
            // 1280/3 gives 426 and 1280/4 gives 320, so the text sits at (426, 320).
            loadingTextPos = new Vector2(Engine.GraphicsDevice.Viewport.Width / 3, Engine.GraphicsDevice.Viewport.Width / 4);

            loadingTex = Engine.Content.Load<Texture2D>("Content/loading8");

            // Full-screen rectangle; with the preferred size applied it is (0, 0, 1280, 720).
            rectangle = new Rectangle(0, 0, Engine.GraphicsDevice.Viewport.Width, Engine.GraphicsDevice.Viewport.Height);

            buttonTexture_A = Engine.Content.Load<Texture2D>("Content/Buttons/A");
            buttonTexture_B = Engine.Content.Load<Texture2D>("Content/Buttons/B");
            buttonTexture_X = Engine.Content.Load<Texture2D>("Content/Buttons/X");
            buttonTexture_Y = Engine.Content.Load<Texture2D>("Content/Buttons/Y");
            
            // Vibration Setting
            SceneEnv.VibrationChanged += new
                EventHandler(SceneEnv.SceneEnv_VibrationChanged);



            // Video player and logo video, both loaded here.
            videoPlayer = new VideoPlayer();
            myLogoVideo = Engine.Content.Load<Video>("Content/LogoVideo/Comp 2");

            //load some resources
            lightRig = Engine.Content.Load<Scene>("Content/lightRig");
            // Loads an environment through the game's Content with a path relative to its root;
            // env below loads one through Engine.Content.
            environment = Content.Load<SceneEnvironment>("Environment/Environment");

            //add the scene to a manager
            sceneInterface.LightManager.Submit(lightRig);


            // The game starts in the Sunburn splash state.
            gameState = GamePlayState.SunburnScreen;

            // Replaces the earlier offsets: the camera sits 10 units up and 35 back from the
            // player and looks at a point 6 units above it.
            player.camOffset = new Vector3(0f, 10f, 35f);
            player.camLookOffset = new Vector3(0f, 6f, 0);
            env = Engine.Content.Load<SceneEnvironment>("Content/Environment/Environment");



            // The frame counter is marked not disposable.
            fps = new FrameRateCounter();
            fps.IsDisposable = false;
            // Health is drawn 100 pixels right of and 20 pixels below the top-left corner of the
            // safe area.
            player.HealthPosition = new Vector2(Engine.SafeArea.Left + 100, Engine.SafeArea.Top + 20);


        }


        /// <summary>
        /// Fills SceneEnv.animations with 16 entries. Slots 0 to 3 are the built-in presets, cast
        /// from their index. Slots 4 to 15 are custom players loaded from content in a fixed order.
        /// PlayAnimation indexes this array by AnimationType, so the order here must match that
        /// enum.
        /// </summary>
        private void LoadAvatarAnimations()
        {
            // Create a set of animations. 4 predefined, the rest loaded from files.
            SceneEnv.animations = new IAvatarAnimation[16];
            // Built-in presets: casts the loop index straight to AvatarAnimationPreset, so slot i
            // holds preset value i.
            for (int i = 0; i < 4; i++)
                SceneEnv.animations[i] =
                new AvatarAnimation((AvatarAnimationPreset)i);
            // Reused for each custom clip; each load replaces it, and the player built from it
            // keeps the name, length and keyframes.
            CustomAvatarAnimation.CustomAvatarAnimationData data;
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/Walk");
            SceneEnv.animations[4] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/Jump");
            SceneEnv.animations[5] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/die");
            SceneEnv.animations[6] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/Punch");
            SceneEnv.animations[7] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/thinking");
            SceneEnv.animations[8] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/avatar_gun_idle_v001");
            SceneEnv.animations[9] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/avatar_gun_run_v001");
            SceneEnv.animations[10] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/avatar_gun_die_v001");
            SceneEnv.animations[11] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/avatar_gun_walk_v001");
            SceneEnv.animations[12] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/avatar_gun_attack_v001");
            SceneEnv.animations[13] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/avatar_missile_idle_v001");
            SceneEnv.animations[14] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);
            data = Content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("Content/AvatarAnimations/aa_gun_sking_v001");
            SceneEnv.animations[15] =
                new CustomAvatarAnimation.CustomAvatarAnimationPlayer(data.Name, data.Length,
                    data.Keyframes, data.ExpressionKeyframes);

            // Fills the bone list with 71 identity matrices, so code that reads bone matrices by
            // index has an entry before any animation is applied.
            SceneEnv.bonesWorldSpace = new List<Matrix>(71);
            for (int i = 0; i < 71; i++)
                SceneEnv.bonesWorldSpace.Add(Matrix.Identity);

            // Selects GunIdle, so the current bone transforms are set before the first update or
            // draw.
            PlayRandomIdle();

            world = Matrix.Identity;
            // The avatar's held prop is the player's pistol.
            SceneEnv.avatarProp = player.pistol;

        }
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // High scores are saved only outside trial mode.
            if (!Guide.IsTrialMode)
            {
                levelManager.SaveHighScores();
            }

            // Unloads the scene interface before the lighting manager, then drops the environment
            // reference.
            sceneInterface.Unload();
            lightingSystemManager.Unload();
            environment = null;
        }
       

        #endregion

       
    }
}
