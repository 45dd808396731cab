using System;
using System.Linq;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using YEngine;
#if WINDOWS_PHONE
using Microsoft.Phone.Tasks;
#else
using Microsoft.Xna.Framework.GamerServices;
#endif
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace AlienHideout
{
    /// <summary>
    /// This project is a template for new XNA games that use SunBurn
    /// This program handles initialization and updates SunBurn. 
    /// </summary>
    public partial class TemplateGame : Microsoft.Xna.Framework.Game
    {
        #region XNA

        /// <summary>
        /// This method Loads an effect and adds the effect to the objectManager
        /// </summary>
        /// <param name="model"></param>
        /// <param name="world"></param>
        /// <param name="sceneObject"></param>
        private void LoadEffect(Model model, ref Matrix world, ref SceneObject sceneObject)
        {

            sceneObject = new SceneObject(model);
            sceneObject.UpdateType = UpdateType.Automatic;
            sceneObject.World = world;
            sceneInterface.ObjectManager.Submit(sceneObject);

        }


        /// <summary>
        /// this method is called to configure the graphics engine for the first time
        /// XNA and SunBurn use managers to configure the device and the graphics card.
        /// This method is call internally in initilize()
        /// </summary>
        void LoadEngine()
        {
            // initialize the graphics system with this device service
            YEngine.Engine.SetupEngine(this.graphics);
            // Define a camera at X = 0 , Y = 200f, Z = 0
            camera = new Camera(new Vector3(0, 200f, 0), new Vector3(0, 0, -0.5f));
            YEngine.Engine.Services.AddService(typeof(Camera), camera);

            //create one instance of a keyboard
            keyboardDevice = new KeyboardDevice( );
            YEngine.Engine.Services.AddService(typeof(KeyboardDevice), keyboardDevice);


            //create one instance of one Gamepad
            gamePadDevice = new GamepadDevice( PlayerIndex.One);
            YEngine.Engine.Services.AddService(typeof(GamepadDevice), gamePadDevice);
            YEngine.Engine.GamePadDevice = gamePadDevice;
            //save the keyboard device in engine to add to all levels
            YEngine.Engine.KeyBoardDevice = keyboardDevice;

           

            // Grab the fonts we are going to use from the system content folder
            menuFont    = YEngine.Engine.Content.Load<SpriteFont>("Content/Fonts/MenuFont");
            screenFont  = YEngine.Engine.Content.Load<SpriteFont>("Content/Fonts/ScreenFont");
            fpsFont     = YEngine.Engine.Content.Load<SpriteFont>("Content/Fonts/FPSFont");
            howToPlayFont = YEngine.Engine.Content.Load<SpriteFont>("Content/Fonts/HowToPlay");
            bigFont       = YEngine.Engine.Content.Load<SpriteFont>("Content/Fonts/BigFont");
            // Create a very simple font manager to organize and display text
            fntMgr = new FontManager(ref menuFont);
            YEngine.Engine.Services.AddService(typeof(FontManager), fntMgr);
            //grab the references to the other fonts
            fntMgr.Add("ScreenFont",    ref screenFont);
            fntMgr.Add("FPSFont",       ref fpsFont);
            

            // other variables
            device  = graphics.GraphicsDevice;

            gamePadDevice1 = new GamepadDevice(PlayerIndex.One);
            YEngine.Engine.GamePadDevice = gamePadDevice1;
            gamePadDevice2 = new GamepadDevice(PlayerIndex.Two);
            gamePadDevice3 = new GamepadDevice(PlayerIndex.Three);
            gamePadDevice4 = new GamepadDevice(PlayerIndex.Four);

        }

        /// <summary>
        /// This method is called to configure a Level manager to handle the levels and the entities on each level
        /// This method is call internally in Initilize()
        /// </summary>
        void LoadLevelManager()
        {
            levelManager = new LevelManager(this);
            // Setup a global variable pool
            YEngine.GlobalVariablePool.Add<int>("score", 0);

            // Initialize the Levels
            level1 = new Level("level1", 1, Vector3.Zero);

            // add a level one to the list of levels
            levelManager.AddLevel(level1);

            // Enable the starting screen and the Pausing of game
             backGroundTexture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_aliengame_menuscreen");
            controlBackground = YEngine.Engine.Content.Load<Texture2D>("Content/Buttons/ControllerHelp");
            levelManager.isPauseingEnabled = true;
        }

        /// <summary>
        /// This method is called to configure a menu. The menu is a special Component that is 
        /// a state machine
        /// defines the screens that will be used in the menu then defines the actions taken if item is selected
        /// This method is call internally in Initilize()
        /// </summary>
        void LoadMenu()
        {
            //Add a menu through the LevelManager.  Menus must know about the levels to be effective.
            levelManager.AddMenuSystem(ref backGroundTexture);

            #region HEADER SECTION
            // All the MenuScreens of the game and define the font, title, can it scroll, background texture, which item to show as select
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.WhiteSmoke, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.WhiteSmoke, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Continue", Color.WhiteSmoke, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "Continue", Color.WhiteSmoke, YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_aliengame_credits"), true);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Next", Color.WhiteSmoke, backGroundTexture, true);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "Continue", Color.WhiteSmoke, controlBackground, true);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, false, "Continue", Color.WhiteSmoke, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "Settings", false, true, "Continue", Color.WhiteSmoke, backGroundTexture);
            #endregion
            #region RIGHT SIDE SECTION
            // Right Side
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, false, "", Color.WhiteSmoke, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "", Color.WhiteSmoke, backGroundTexture, true);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, false, "", Color.WhiteSmoke, YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_startend_v001"), true);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.WhiteSmoke, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", true, true, "Select", Color.White, backGroundTexture);
            levelManager.MenuSystem.AddMenuScreen(ref menuFont, "", false, true, "", Color.WhiteSmoke, backGroundTexture);
            #endregion




            #region INSTRUCTIONS SECTION
            //General handling of MenuScreens
            for (int i = 0; i < 14; i++)
            {
                if (!levelManager.MenuSystem.MenuScreens[i].isStaticPage)
                {
                    levelManager.MenuSystem.MenuScreens[i].BaseColor = Color.Gray;
                    levelManager.MenuSystem.MenuScreens[i].SelectedColor = Color.White;
                    levelManager.MenuSystem.MenuScreens[i].verticalOffsetValue = 40;
                    levelManager.MenuSystem.MenuScreens[i].verticalPosition = 200;
                    levelManager.MenuSystem.MenuScreens[i].horizontalPosition = 130;
                    levelManager.MenuSystem.MenuScreens[i].horiZontalOffsetValue = 1000;
                }
            }
            levelManager.MenuSystem.MenuScreens[12].horizontalPosition = 500;

            // Handles Mission Screen
            levelManager.MenuSystem.MenuScreens[4].ScaleFont = 0.8f;
            levelManager.MenuSystem.MenuScreens[4].BaseColor = Color.White;
            levelManager.MenuSystem.MenuScreens[4].SelectedColor = Color.Red;

            levelManager.MenuSystem.MenuScreens[4].BodyText = "You are Agent Alan Gingerspicy, investigating" + Environment.NewLine +
                "the Alien Bases in Antarctica. As you scout " + Environment.NewLine +
                "from base to base, you have to face aliens " + Environment.NewLine +
                "and the associated hurdles. " + Environment.NewLine + Environment.NewLine +

                "Alien Hideout features two different modes -" + Environment.NewLine +
                "Adventure and  WipeOut.  Adventure takes" + Environment.NewLine +
                "you from base to base with tasks list." + Environment.NewLine +
                "Accomplish the tasks and earn points.";
            levelManager.MenuSystem.MenuScreens[4].NextScreen = levelManager.MenuSystem.MenuScreens[9];

            levelManager.MenuSystem.MenuScreens[9].PreviousScreen = levelManager.MenuSystem.MenuScreens[4];
            levelManager.MenuSystem.MenuScreens[9].ScaleFont = 0.8f;
            levelManager.MenuSystem.MenuScreens[9].BaseColor = Color.White;
            levelManager.MenuSystem.MenuScreens[9].SelectedColor = Color.Red;
            levelManager.MenuSystem.MenuScreens[9].BodyText = "WipeOut mode is for hardcore gamers. This" + Environment.NewLine +
                "mode features no tasks and no bases." + Environment.NewLine +
                "Shoot them and enjoy the progression" + Environment.NewLine +
                "of levels." + Environment.NewLine + Environment.NewLine +
                "Are you ready for your mission?";
            levelManager.MenuSystem.MenuScreens[10].NextScreen = levelManager.MenuSystem.MenuScreens[0];
            #endregion

            #region MAIN MENU
            // In the Main Menu item list add a play option to click to go to the mode selection
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Play Game",  levelManager.MenuSystem.MenuScreens[12]);
            levelManager.MenuSystem.MenuScreens[0].itemList[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_play_v002");
            levelManager.MenuSystem.MenuScreens[0].itemList[0].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 215);
            // a second level item to go to Options screen
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Options", levelManager.MenuSystem.MenuScreens[2]);
            levelManager.MenuSystem.MenuScreens[0].itemList[1].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 280);
            levelManager.MenuSystem.MenuScreens[0].itemList[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_options_v002");
            // a third level item to go to Credits screen
            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Credits", levelManager.MenuSystem.MenuScreens[3]);
            levelManager.MenuSystem.MenuScreens[0].itemList[2].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_credits_v002");
            levelManager.MenuSystem.MenuScreens[0].itemList[2].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 345);

            levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Hall of Fame", levelManager.MenuSystem.MenuScreens[13]);
            levelManager.MenuSystem.MenuScreens[0].itemList[3].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_halloffame_v002");
            levelManager.MenuSystem.MenuScreens[0].itemList[3].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 410);
            #endregion

            #region OPTIONS MENU
            // In the Help Menu item list add go to Instructions screen to click 
            levelManager.MenuSystem.MenuScreens[2].AddMenuItem("How to Play", levelManager.MenuSystem.MenuScreens[4]);
            levelManager.MenuSystem.MenuScreens[2].itemList[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_howtoplay_v001");
            levelManager.MenuSystem.MenuScreens[2].itemList[0].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 235);
            levelManager.MenuSystem.MenuScreens[2].AddMenuItem("Controls", levelManager.MenuSystem.MenuScreens[5]);
            levelManager.MenuSystem.MenuScreens[2].itemList[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_controls");
            levelManager.MenuSystem.MenuScreens[2].itemList[1].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 300);
            levelManager.MenuSystem.MenuScreens[2].AddMenuItem("Settings", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[2].itemList[2].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_settings_v001");
            levelManager.MenuSystem.MenuScreens[2].itemList[2].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 365);
            #endregion

            #region PAUSE MENU
            //Pause Menu is a state machine that can be set to an active state. THis is used to pause a game
            // This menu has some states defined that invoke some actions like PAUSE or UNPAUSE
            levelManager.MenuSystem.MenuScreens[6].AddMenuItem("Resume", null, MenuState.EXIT, StateOfGame.RESUME);
            levelManager.MenuSystem.MenuScreens[6].itemList[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_resume_v001");
            levelManager.MenuSystem.MenuScreens[6].itemList[0].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 235);
            levelManager.MenuSystem.MenuScreens[6].AddMenuItem("Options", levelManager.MenuSystem.MenuScreens[2], MenuState.PAUSEOPTION, StateOfGame.RESUME);
            levelManager.MenuSystem.MenuScreens[6].itemList[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_options_v002");
            levelManager.MenuSystem.MenuScreens[6].itemList[1].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 300);
            // A third level item that changes the state to MAIN and sends the level to level0 which is the Melon title level.
            //  6 - 2 - selects the back to Menu Option
            levelManager.MenuSystem.MenuScreens[6].AddMenuItem("Back To Menu", levelManager.MenuSystem.MenuScreens[0], MenuState.MAIN, StateOfGame.MENU);
            levelManager.MenuSystem.MenuScreens[6].itemList[2].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_backtomenu_v001");
            levelManager.MenuSystem.MenuScreens[6].itemList[2].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 365);
            #endregion

            #region SETTINGS MENU

            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("BackGround Music", levelManager.MenuSystem.MenuScreens[7], MenuState.MusicBG);
            levelManager.MenuSystem.MenuScreens[7].itemList[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_music_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[0].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 220);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("BackGround Volume", levelManager.MenuSystem.MenuScreens[7], MenuState.MusicBGVolume);
            levelManager.MenuSystem.MenuScreens[7].itemList[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_volume_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[1].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 285);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("AudioEffect Sound", levelManager.MenuSystem.MenuScreens[7], MenuState.EffectSound);
            levelManager.MenuSystem.MenuScreens[7].itemList[2].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_fxsounds_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[2].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 350);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("AudioEffect Volume", levelManager.MenuSystem.MenuScreens[7], MenuState.EffectSoundVolume);
            levelManager.MenuSystem.MenuScreens[7].itemList[3].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_fxvolume_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[3].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 415);
            levelManager.MenuSystem.MenuScreens[7].AddMenuItem("Invert Y", levelManager.MenuSystem.MenuScreens[7], MenuState.InvertY);
            levelManager.MenuSystem.MenuScreens[7].itemList[4].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_invertY_button_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[4].position = new Vector2(YEngine.Engine.SafeArea.Center.X, 480);

            //Music Toggle Switch
            levelManager.MenuSystem.MenuScreens[7].itemList[0].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.AddMenuItem("ON", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.AddMenuItem("OFF", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.ComboItems[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_on_001");
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.ComboItems[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_off_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.horizontalOffset = 100;
            levelManager.MenuSystem.MenuScreens[7].itemList[0].ComboItem.verticalOffset = 3;

            //Background Music Volume Toggle Switch
            levelManager.MenuSystem.MenuScreens[7].itemList[1].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.AddMenuItem("<||||>", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.ComboItems[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_volume_meter_v003");
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.backTexture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_volume_vmeter_v003");
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.horizontalOffset = 100;
            levelManager.MenuSystem.MenuScreens[7].itemList[1].ComboItem.verticalOffset = 8;

            //Sound Effects Toggle Switch
            levelManager.MenuSystem.MenuScreens[7].itemList[2].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.AddMenuItem("ON", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.ComboItems[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_on_001");
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.AddMenuItem("OFF", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.ComboItems[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_off_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.horizontalOffset = 100;
            levelManager.MenuSystem.MenuScreens[7].itemList[2].ComboItem.verticalOffset = 3;

            //Sound Effects Volume Toggle Switch
            levelManager.MenuSystem.MenuScreens[7].itemList[3].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.AddMenuItem("<||||>", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.ComboItems[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_volume_meter_v003");
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.backTexture = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_volume_vmeter_v003");
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.horizontalOffset = 100;
            levelManager.MenuSystem.MenuScreens[7].itemList[3].ComboItem.verticalOffset = 8;

            // Y Axis Toggle Switch
            levelManager.MenuSystem.MenuScreens[7].itemList[4].AddComboItems();
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.AddMenuItem("OFF", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.ComboItems[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/Textures/aa_off_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.AddMenuItem("ON", levelManager.MenuSystem.MenuScreens[7]);
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.ComboItems[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/Textures/aa_on_v001");
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.horizontalOffset = 100;
            levelManager.MenuSystem.MenuScreens[7].itemList[4].ComboItem.verticalOffset = 3;
            #endregion
            #region MODES
            // Start Screen bypass
            // MODES MENU
            levelManager.MenuSystem.MenuScreens[12].AddMenuItem("Adventure",null, MenuState.MODESELECTED,StateOfGame.LOADING);
            levelManager.MenuSystem.MenuScreens[12].itemList[0].texture = YEngine.Engine.Content.Load<Texture2D>("Content/Textures/aa_adventure_v001");
            levelManager.MenuSystem.MenuScreens[12].itemList[0].position = new Vector2(620f,300f);

            levelManager.MenuSystem.MenuScreens[12].AddMenuItem("Wipeout", null, MenuState.MODESELECTED, StateOfGame.LOADING);
            levelManager.MenuSystem.MenuScreens[12].itemList[1].texture = YEngine.Engine.Content.Load<Texture2D>("Content/Textures/aa_wipeout_v001");
            levelManager.MenuSystem.MenuScreens[12].itemList[1].position = new Vector2(620, 360);
            levelManager.MenuSystem.MenuScreens[12].itemList[1].lockTex = YEngine.Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_locked_v001");
            #endregion


            //Define the active screen that will be displayed when the user lands in the menu system
            // Set start Screen link
            levelManager.MenuSystem.ActiveScreen = levelManager.MenuSystem.MenuScreens[10];
            // define the pause screen of the menu system
            levelManager.MenuSystem.PauseScreen = levelManager.MenuSystem.MenuScreens[6];
            // define the start screen of the menu system
            levelManager.MenuSystem.StartScreen = levelManager.MenuSystem.MenuScreens[10];
            levelManager.MenuSystem.HighScoreScreen = levelManager.MenuSystem.MenuScreens[13];


            //Defines a sound effect clip to play when a selection happens
            levelManager.MenuSystem.SelectionSound = "selection";

            // Enable the menu by enabling its state machine->fsm
            levelManager.MenuSystem.ActiveScreen.WakeUp();
        }
        /// <summary>
        /// Called by XNA to determine gives good if a controller is being moved or a button is being clicked
        /// </summary>
        /// <param name="gamePadState"></param>
        /// <returns></returns>
        bool IsControllerActive(GamePadState gamePadState)
        {
            return gamePadState.IsConnected && 
                gamePadState.Buttons.A == ButtonState.Pressed ||
                gamePadState.Buttons.B == ButtonState.Pressed ||
                gamePadState.Buttons.X == ButtonState.Pressed ||
                gamePadState.Buttons.Y == ButtonState.Pressed ||
                gamePadState.Buttons.Start == ButtonState.Pressed ||
                gamePadState.Buttons.Back == ButtonState.Pressed ||
                gamePadState.DPad.Down == ButtonState.Pressed ||
                gamePadState.DPad.Up == ButtonState.Pressed ||
                gamePadState.DPad.Left == ButtonState.Pressed ||
                gamePadState.DPad.Right == ButtonState.Pressed ||
                gamePadState.ThumbSticks.Left != Vector2.Zero ||
                gamePadState.ThumbSticks.Right != Vector2.Zero ||
                gamePadState.Triggers.Left > 0 ||
                gamePadState.Triggers.Right > 0 ||
                gamePadState.Buttons.RightShoulder == ButtonState.Pressed ||
                gamePadState.Buttons.LeftShoulder == ButtonState.Pressed ||
                gamePadState.Buttons.RightStick == ButtonState.Pressed ||
                gamePadState.Buttons.LeftStick == ButtonState.Pressed;
        }
        #endregion

        /// <summary>
        /// example of how to check if some conditions are met
        /// </summary>
        public void CheckPauseConditions()
        {
            // While paused, keep updating the GamePad so a reconnection is noticed
            if (YEngine.Engine.IsPaused && YEngine.Engine.GamePadDevice != null)
            {
                YEngine.Engine.GamePadDevice.Update();
            }

            // see if the GamePad is disconnected only if the game is being played
            if (YEngine.Engine.StateOfGame == StateOfGame.PLAY)
                CheckControllerConnected();
        }
        /// <summary>
        /// If the controller is disconnected, then pause the game and save this
        /// condition. When the controller connect again then unpause
        /// </summary>
        private void CheckControllerConnected()
        {
            // If we have a gamepad and it isn't connected, pause the game
            if (YEngine.Engine.GamePadDevice != null && !YEngine.Engine.GamePadDevice.IsConnected)
            {
                BeginPause(false);
                pausedForConnectionLost = true;
            }
            else
            {
                // If the game was paused because the GamePad was lost, resume it
                if (YEngine.Engine.IsPaused && pausedForConnectionLost)
                {
                    EndPause();
                    pausedForConnectionLost = false;
                }
            }
        }
        #region Helper Functions
        /// <summary>
        /// Customized way to pause the game
        /// </summary>
        /// <param name="UserInitiated"></param>
        public void BeginPause(bool UserInitiated)
        {
            // Pause the music
            MediaPlayer.Pause();
            // set the engine pause flag
            YEngine.Engine.IsPaused = true;
            // set local reason for being paused in this game
            pausedForGuide = !UserInitiated;
        }
        /// <summary>
        /// Customized way to unpause the game
        /// </summary>
        public void EndPause()
        {
            // Resume the music
            MediaPlayer.Resume();
            // reset the local reason to being pause in game
            pausedForGuide = false;
            //set the engine pause flag
            YEngine.Engine.IsPaused = false;
        }

        #endregion
    }
}
