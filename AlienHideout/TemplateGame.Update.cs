/*
 * Runs the game's per-frame update: it advances the lighting scene, handles the exit and pause
 * checks, adapts the main menu to trial or full mode, and then, while the window is active and the
 * engine unpaused, drives a state machine over gameState. That machine moves through splash and
 * logo screens, the start menu, profile storage, intro and mini game, fade transitions, the
 * running level, the level-end screen and the shop. Level starts spawn enemies by level number and
 * theme, and level ends either advance progress or reset it and return to the menu. A background
 * thread loads assets on the first Powerup pass, and threadFlag holds back Engine.Update until
 * that thread finishes.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Rendering;

using YEngine;
using Microsoft.Xna.Framework.Media;
using GameTemplateUpdated;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

#endregion

namespace AlienHideout
{
    public partial class TemplateGame : Microsoft.Xna.Framework.Game
    {


        /// <summary>
        /// XNA calls this once per frame. The order matters: the scene and input checks run first,
        /// then the trial menu edits, then the state machine, and Engine.Update and base.Update run
        /// last. Each branch reads state that earlier steps in the same frame may have just
        /// changed.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            
            // Perform any Lighting System rendering preparations:
            sceneInterface.Update(gameTime);
            // Exit only asks the game to close and then returns normally, so the rest of this
            // Update still runs for the current frame.
            if (Engine.TriggerState == TriggerStates.SelectButton)
            {
                Exit();
            }

            // Both calls run every frame before any trial or state logic, whether or not the game
            // is active or paused.
            SelectGamePadDevice();
            CheckPauseConditions();

            // Message boxes are only requested while the system guide is closed, because the guide
            // cannot show a new box while it is already on screen.
            if(!Guide.IsVisible)
            {
                if(Guide.IsTrialMode)
                {
                    // The trial limit applies only to the adventure theme and starts once
                    // currentLevel reaches 3. Wipeout levels are not blocked here.
                    if (GameTemplateUpdated.SceneEnv.gameTheme == GameTheme.Adventure && GameTemplateUpdated.SceneEnv.currentLevel > 2)
                    {
                        // trailOnce keeps the expiry box to a single request. This file never
                        // clears it, so the message appears at most once per run.
                        if (!trailOnce )
                        {
                            // The call is asynchronous and returns at once, with the player's
                            // answer delivered to promptCallBack. The box has one "Ok" button,
                            // which is also the default choice (index 0).
                            Guide.BeginShowMessageBox(Engine.GamePadDevice.PlayerIndex, "Trial period expired" ,"Unlock to play full game.",
                               new string[] { "Ok" }, 0, MessageBoxIcon.None, promptCallBack, null);
                            // This is set in the same frame as the request, so later frames do not
                            // ask for a second box while the first is still open.
                            trailOnce = true;
                        }
                    }
                }
            }

            if (Guide.IsTrialMode)
            {
               
                // executeOnce keeps the unlock item from being appended again on every trial
                // frame. It is cleared only when the game leaves trial mode.
                if (!executeOnce)
                {
                    
                    // Makes menu screen 10 the active screen when trial mode is first detected.
                    levelManager.MenuSystem.ActiveScreen = levelManager.MenuSystem.MenuScreens[10];
                    // Appends the unlock entry to the end of screen 0's list, so the next two
                    // lines reach it through Count - 1.
                    levelManager.MenuSystem.MenuScreens[0].AddMenuItem("Unlock FullGame", levelManager.MenuSystem.MenuScreens[0], MenuState.GoToUnlockGame);
                    levelManager.MenuSystem.MenuScreens[0].itemList[levelManager.MenuSystem.MenuScreens[0].itemList.Count - 1].texture = Engine.Content.Load<Texture2D>("Content/aa_buttons/aa_unlockgame_v001");
                    // The item is centred horizontally on the safe area and placed at a fixed Y of
                    // 475.
                    levelManager.MenuSystem.MenuScreens[0].itemList[levelManager.MenuSystem.MenuScreens[0].itemList.Count - 1].position = new Vector2(Engine.SafeArea.Center.X, 475);
                    executeOnce = true;
                    // Locks item 1 of screen 12 for as long as the game stays in trial mode. It is
                    // unlocked again when the full game is detected.
                    levelManager.MenuSystem.MenuScreens[12].itemList[1].isLocked = true;
                    // trailModeMsg carries this warning while in trial mode and is emptied when
                    // the full game is detected.
                    trailModeMsg = "Trial mode doesn't save your game data";
                }

            }
            // Undoes the trial menu edits once the game is no longer in trial mode.
            if (!Guide.IsTrialMode)
            {
                // This assumes screen 0 had four items before the unlock entry was appended, so
                // that entry sits at index 4. Once it is removed, the Count check stops this block
                // from running again.
                if (levelManager.MenuSystem.MenuScreens[0].itemList.Count > 4)
                {
                    levelManager.MenuSystem.MenuScreens[0].itemList.RemoveAt(4);
                    // The selection is reset because the removed item may have been the selected
                    // one, and selectedItem would then point past the end of the shorter list.
                    levelManager.MenuSystem.MenuScreens[0].selectedItem = 0;
                    // Clearing executeOnce lets the unlock entry be added again if trial mode is
                    // ever reported later.
                    executeOnce = false;
                    levelManager.MenuSystem.MenuScreens[12].itemList[1].isLocked = false;
                    trailModeMsg = string.Empty;
                }
            }

            // IsActive is XNA's window-focus flag. If the window loses focus or the engine is
            // paused, the whole state machine is skipped and the final else branch pauses sound
            // and vibration.
            if (IsActive && !Engine.IsPaused)
            {
                // While the engine is Loading, the state machine is skipped and only the
                // back-to-menu check and the sound resume in the else branch run.
                if (Engine.StateOfGame != StateOfGame.Loading)
                {

                    #region override
                    // Powerup has two jobs: on the first pass it launches the asset loader, and
                    // once assets are loaded it sets up a new game. Both paths depend on
                    // level1.Initialized and on whether level1[1] is visible.
                    if (Engine.StateOfGame == StateOfGame.Powerup)
                    {
                        if (level1.Initialized)
                        {
                            // When item 1 is hidden, this branch only reacts to
                            // levelCompletionHalfFlag, by clearing both completion flags.
                            if (!level1[1].Visible)
                            {
                                if (levelManager.levelCompletionHalfFlag)
                                {
                                    level1.Initialized = true;
                                    levelManager.levelCompletionHalfFlag = false;
                                    levelManager.levelCompletionFlag = false;
                                }
                            }
                            else
                            {
                                // A loader thread starts only when none is recorded in
                                // loadingContentThread and loaded is still false. threadFlag is
                                // raised first so that Engine.Update at the end of Update is
                                // skipped while loading runs.
                                if (loadingContentThread == null && !loaded)
                                {
                                    threadFlag = true;
                                    // The thread body reads loadingContentThread through the
                                    // enclosing field, and that field is assigned before Start is
                                    // called.
                                    loadingContentThread = new Thread(delegate()
                                    {
                                        // Pins the loader to a single hardware thread, given by
                                        // the one index in the array.
                                        loadingContentThread.SetProcessorAffinity(new int[] { 5 });
                                        // The Exiting handler is registered from inside the
                                        // loader. If the game exits while loading is still in
                                        // progress, the loader is aborted.
                                        this.Exiting += delegate(object s, EventArgs a)
                                        {
                                            // Copying the field to a local avoids a race: the
                                            // loader nulls the field when it finishes, and without
                                            // the copy that could happen between the null check
                                            // and the Abort call.
                                            Thread thread = loadingContentThread;
                                            if (thread != null)
                                            {
                                                thread.Abort();
                                            }

                                        };
                                        //Load all Assets that are required.
                                        InitializeAssets();

                                        // Once InitializeAssets returns, Engine.Update runs again
                                        // and the field is cleared. This code does not set loaded,
                                        // so if loaded is still false on the next Powerup frame,
                                        // the check above would start another loader.
                                        threadFlag = false;
                                        loadingContentThread = null;
                                    });
                                    // This text is set before the thread starts, so it is already
                                    // in place on the frame loading begins.
                                    threadMessage = "Loading ....";
                                    loadingContentThread.Start();
                                    
                                }
                                // Runs every Powerup frame on which loaded is true and the branch
                                // is reached. Setting level1.Initialized to false at the end sends
                                // later frames to the outer else branch.
                                if (loaded)
                            {
                                // Maps the level manager's chosen theme onto SceneEnv. If neither
                                // value matches, the previous theme stays in place.
                                if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.adventure)
                                    GameTemplateUpdated.SceneEnv.gameTheme = GameTheme.Adventure;
                                if (levelManager.GameThemeReturn == LevelManager.LMGameTheme.wipeout)
                                    GameTemplateUpdated.SceneEnv.gameTheme = GameTheme.Wipeout;

                               // Both themes start from level 0. For example, adventure stays at 0
                               // and goes to IntroScreen, while wipeout moves to 1 and goes
                               // straight to StartTransition, where the level-1 spawn case runs.
                               GameTemplateUpdated.SceneEnv.currentLevel = 0;
                               
                                // LevelRestart runs before pausing is disabled. Pausing stays off
                                // until StartTransition re-enables it on entering Run.
                                LevelRestart();
                                levelManager.isPauseingEnabled = false;
                                if (GameTemplateUpdated.SceneEnv.gameTheme == GameTheme.Adventure)
                                {
                                    gameState = GamePlayState.IntroScreen;
                                }
                                else
                                {
                                    GameTemplateUpdated.SceneEnv.currentLevel++;
                                    gameState = GamePlayState.StartTransition;
                                }
                                // Resets the first five shop items to unbought with no bullets, so
                                // lstMachineItem must hold at least five entries.
                                for (int index = 0; index < 5; index++)
                                {
                                    GameTemplateUpdated.Player.lstMachineItem[index].IsBought = false;
                                    GameTemplateUpdated.Player.lstMachineItem[index].totalbullets = 0;
                                }
                                // Item 0 is then marked bought and made the only available weapon,
                                // with selectedWeapon set to 0 to match. StartTransition reads
                                // this list through selectedWeapon.
                                GameTemplateUpdated.Player.lstMachineItem[0].IsBought = true;
                                GameTemplateUpdated.Player.lstAvailableWeapons.Clear();
                                GameTemplateUpdated.Player.selectedWeapon = 0;
                                GameTemplateUpdated.Player.lstAvailableWeapons.Add(GameTemplateUpdated.Player.lstMachineItem[0]);
                                // After this, Powerup frames take the outer else branch, which
                                // sets Initialized back to true only once levelCompletionHalfFlag
                                // is raised.
                                level1.Initialized = false;
                            }

                            }
                        }
                        else
                        {
                            // Same flag handling as the hidden-item branch: a raised
                            // half-completion flag marks level1 as initialized and clears both
                            // completion flags.
                            if (levelManager.levelCompletionHalfFlag)
                            {
                                level1.Initialized = true;
                                levelManager.levelCompletionHalfFlag = false;
                                levelManager.levelCompletionFlag = false;
                            }
                        }
                        
                    }
                    // BackToMenu is handled within one frame: the scene is reset, the engine goes
                    // back to Powerup, and the game state to StartScreen.
                    if (Engine.StateOfGame == StateOfGame.BackToMenu)
                    {
                        BackToMenuReset();
                        Engine.StateOfGame = StateOfGame.Powerup;
                        gameState = GamePlayState.StartScreen;
                        // The avatar is removed from the avatar manager before UnloadAvatar runs,
                        // and only when an avatar object exists.
                        if (GameTemplateUpdated.SceneEnv.avatarObject != null)
                            sceneInterface.AvatarManager.Remove(GameTemplateUpdated.SceneEnv.avatarObject);
                        UnloadAvatar();
                    }
                    #endregion


                    // Then use the switch statement to control the state
                    switch (gameState)
                    {
                        // Waits for the splash component to finish. The logo video is started on
                        // the frame the state switches to FlashScreen.
                        case GamePlayState.SunburnScreen:
                            // Check for the splash screen countdown...
                            if (SplashScreenGameComponent.DisplayComplete)
                            {
                                gameState = GamePlayState.FlashScreen;

                                videoPlayer.Play(myLogoVideo);
                            }
                            // The menu stays blocked on every frame spent in this state.
                            // FlashScreen lifts the block when it hands over to StartScreen.
                            levelManager.blockMenuUpdate = true;
                            break;

                        // Leaves on the first frame this state runs: the logo video is set not to
                        // loop and stopped, the state becomes StartScreen, and menu updates are
                        // unblocked.
                        case GamePlayState.FlashScreen:
                            flashScreenDisplayed = true;
                            videoPlayer.IsLooped = false;
                            videoPlayer.Stop();
                            if (flashScreenDisplayed)
                            {
                                gameState = GamePlayState.StartScreen;
                                levelManager.blockMenuUpdate = false;
                            }
                            break;

                        // Now define what each state should do for the StartScreen state
                        case GamePlayState.StartScreen:
                            // Start or Pause begins the game unless the exit confirmation is
                            // active. The gamepad device is locked here and unlocked again when a
                            // full run ends in LevelDone.
                            if ((Engine.TriggerState == TriggerStates.PauseGame || Engine.TriggerState == TriggerStates.StartGamePlay) && !LevelManager.confirmExit)
                            {
                                Engine.LockGamePaddevice = true;
                                gameState = GamePlayState.CheckProfileStorage;

                            }

                            // The Credits trigger is consumed by resetting it to Unset, after
                            // LockTriggerStateOnce is raised for the level manager.
                            if (Engine.TriggerState == TriggerStates.Credits)
                            {
                                LevelManager.LockTriggerStateOnce = true;
                                Engine.TriggerState = TriggerStates.Unset;

                            }
                            break;

                        case GamePlayState.CheckProfileStorage:
                            // The storage prompt is called every frame in this state. Only a yes
                            // decision moves on; any other value keeps the game waiting here.
                            levelManager.AskForStorage();
                            if (LevelManager.decisionState == DecisionState.yes)
                            {

                                // SignedInGamers returns null when no profile is signed in on that
                                // controller's index, which leads to the random avatar path.
                                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex] != null)
                                {

                                    // Copies the profile's invert-Y default into the engine. When
                                    // it is on, item 4 of menu screen 7 is marked Completed so the
                                    // options menu shows the same setting.
                                    Engine.InvertY = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex].GameDefaults.InvertYAxis;
                                    if (Engine.InvertY)
                                    {
                                        levelManager.MenuSystem.MenuScreens[7].UpDateWithMenu(levelManager.MenuSystem.MenuScreens[7].itemList[4], MenuScreen.Selection.Completed);
                                    }
                                    LoadAvatar(Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[Engine.GamePadDevice.PlayerIndex]);
                                }
                                else
                                {
                                    LoadRandomAvatar();
                                }
                                // The next state is Menu whichever avatar was loaded.
                                gameState = GamePlayState.Menu;
                            }
                            break;

                        case GamePlayState.Menu:
                            // Music paused elsewhere is resumed as soon as the menu state runs.
                            if (MediaPlayer.State == MediaState.Paused)
                            {
                                MediaPlayer.Resume();
                            }
                            break;

                        case GamePlayState.Run:
                            // The objectives screen can only be opened in the adventure theme, and
                            // only when objectives are not already showing. Either the O key or
                            // the Y button opens it.
                            if (GameTemplateUpdated.SceneEnv.gameTheme == GameTheme.Adventure)
                            {
                                if (!isPausedForObjectives)
                                {
                                    if ((Engine.KeyBoardDevice.IsKeyDown(Keys.O) || Engine.GamePadDevice.WasButtonPressed(Buttons.Y)))
                                    {
                                        if (gameState != GamePlayState.ObjectiveScreen)
                                        {
                                            // isPausedForObjectives records that the screen was
                                            // opened from play, which limits ObjectiveScreen to
                                            // its Y-button path back to Run. Pausing is disabled
                                            // until that path re-enables it.
                                            isPausedForObjectives = true;

                                            gameState = GamePlayState.ObjectiveScreen;

                                            levelManager.isPauseingEnabled = false;
                                        }
                                    }
                                }
                            }



                            // While moving without a missile attack, the GunSkie animation is
                            // started only if it is not already current.
                            if (player.isMoving && SceneEnv.currentType != AnimationType.MissileAttack)
                            {
                                if (SceneEnv.currentType != AnimationType.GunSkie)
                                    PlayAnimation(AnimationType.GunSkie);
                            }
                            else
                            {
                                // When standing still, or during a MissileAttack, the type is set
                                // to GunIdle and PlayAnimation is called with it every frame.
                                if (SceneEnv.currentType != AnimationType.GunIdle)
                                {

                                    SceneEnv.currentType = AnimationType.GunIdle;
                                }
                                PlayAnimation(SceneEnv.currentType);
                            }
                            // Zero or negative health ends the level, and the rest of this case
                            // still runs for the current frame.
                            if (Player.Health <= 0)
                            {
                                gameState = GamePlayState.EndTransition;
                            }
                            // Once the level is over, the stop, scoring and reset steps run only
                            // on the frame checkLevelEndedTime.CheckTimeCounter(1f) returns true.
                            if (LevelEndedOrnot(SceneEnv.currentLevel))
                            {

                                if (checkLevelEndedTime.CheckTimeCounter(1f))
                                {
                                    // Both motors are set to zero and pushed out so no rumble
                                    // carries into the end transition.
                                    SceneEnv.LeftVibration = 0;
                                    SceneEnv.RightVibration = 0;
                                    UpdateVibration();


                                    // The score is recorded from NoofAliensShot before
                                    // SceneEnv.Reset runs.
                                    UpdateScoreData(SceneEnv.currentLevel, SceneEnv.NoofAliensShot);
                                    gameState = GamePlayState.EndTransition;
                                    SceneEnv.Reset();

                                }
                            }

                            // These updates run every Run frame, even one on which the state has
                            // just changed above. The camera is updated after the player so it
                            // follows the player's latest position.
                            SceneEnv.Update();
                            UpdateAvatar(gameTime);




                            player.UpDate();
                            player.UpDateCamera();

                            // Each alien is updated by index, and the count is re-read on every
                            // pass.
                            for (int index = 0; index < SceneEnv.lstAliens.Count; index++)
                            {
                                SceneEnv.lstAliens[index].Update();
                            }


                            // resume what a pause stopped (the engine never passes through Loading after one)
                            ResumeSound_Vibration();
                            // Sound and vibration are resumed first, then SceneEnv applies its
                            // vibration values, every frame in Run.
                            SceneEnv.UpdateVibration();


                            // Music is resumed if something left it paused.
                            if (MediaPlayer.State == MediaState.Paused)
                            {
                                MediaPlayer.Resume();
                            }
                            break;

                        case GamePlayState.Shoppingscreen:
                            // Shopping() is the whole of this state's per-frame work. This switch
                            // sets no way out of it.
                            Shopping();
                            break;

                        case GamePlayState.EndScreen:
                            // EndScreen does nothing in Update.
                            break;

                        #region StartTransition
                        // StartTransition is a fade: bgLayerDepth is the alpha of a white overlay
                        // and rises by 0.05 per frame to 1, then falls by 0.05 to 0. Starting from
                        // 0, that takes about twenty frames each way before the level is built.
                        case GamePlayState.StartTransition:
                            isDrawTrasitionTexture = true;

                            if (!highestReached)
                            {
                                bgLayerDepth += 0.05f;

                                bgcolor = new Color(new Vector4(1, 1, 1, bgLayerDepth));

                                // At the peak, highestReached flips the fade to its falling half
                                // and isTransition is cleared.
                                if (bgLayerDepth >= 1f)
                                {
                                    highestReached = true;

                                    isTransition = false;
                                }
                            }
                            else
                            {

                                bgLayerDepth -= 0.05f;

                                bgcolor = new Color(new Vector4(1, 1, 1, bgLayerDepth));

                                if (bgLayerDepth <= 0f)
                                {
                                    // The value is clamped because repeated float subtraction can
                                    // go slightly below zero, and the next transition starts its
                                    // rise from here.
                                    bgLayerDepth = 0f;
                                    highestReached = false;
                                    //Going to the Runstate

                                    GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderFull;
                                    // Rumble is stopped before the level is rebuilt.
                                    SceneEnv.LeftVibration = 0;
                                    SceneEnv.RightVibration = 0;
                                    UpdateVibration();


                                    // LevelBeforeReset runs before anything for the new level is
                                    // created.
                                    LevelBeforeReset();

                                    // Spawns by level number. In adventure, every level 1 to 12
                                    // gets a mini base; level 1 adds nothing else and resets the
                                    // player's UFO count, and level 2 adds UFOs. From level 3 on,
                                    // UFOs and CCMs are added, plus Scientist1 at 3 and 9, AME1 at
                                    // 5 and 10, Scientist2 at 7 and 11, and AME2 at 8 and 12.
                                    // Wipeout gets UFOs and CCMs on every level.
                                    switch (GameTemplateUpdated.SceneEnv.currentLevel)
                                    {
                                        case 1:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                SceneEnv.player.howManyUFOsCreated = 0;
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                            
                                            break;
                                        case 2:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                          
                                            break;
                                        case 3:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateScientist1();
                                                CreateCCMsForAdventure();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                            
                                            break;
                                        case 4:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;
                                        case 5:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateAME1();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                            
                                            break;
                                        case 6:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;
                                        case 7:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateScientist2();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;
                                        case 8:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateAME2();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                            
                                            break;
                                        case 9:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateScientist1();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;
                                        case 10:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateAME1();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;

                                        case 11:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateScientist2();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;
                                        case 12:
                                            if (SceneEnv.gameTheme == GameTheme.Adventure)
                                            {
                                                CreateMiniBase();
                                                CreateUFOsForAdventure();
                                                CreateCCMsForAdventure();
                                                CreateAME2();
                                            }
                                            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                           
                                            break;
                                        // Levels outside 1 to 12 spawn only in wipeout, which runs
                                        // up to level 20. An adventure level of 0 or above 12
                                        // creates nothing here.
                                        default:
                                            if (SceneEnv.gameTheme == GameTheme.Wipeout)
                                            {
                                                CreateUFOsForWipeOut();
                                                CreateCCMsForWipeOut();
                                            }
                                            break;
                                    }




                                    // Every alien in the list, including any still there from
                                    // before, becomes visible and is scaled by level. Speed is 0.5
                                    // + 0.02 × level, so level 1 gives 0.52 and level 12 gives
                                    // 0.74. fireBallDistance is 40 + 2 × level, so level 1 gives
                                    // 42 and level 20 gives 80.
                                    for (int index = 0; index < SceneEnv.lstAliens.Count; index++)
                                    {
                                        SceneEnv.lstAliens[index].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderFull;
                                        SceneEnv.lstAliens[index].speed = .5f + .02f * GameTemplateUpdated.SceneEnv.currentLevel;
                                        SceneEnv.lstAliens[index].fireBallDistance = 40f+2f*GameTemplateUpdated.SceneEnv.currentLevel;
                                    }

                                    // The avatar is shown only if one exists.
                                    if (SceneEnv.avatarObject != null)
                                        SceneEnv.avatarObject.Visibility = ObjectVisibility.RenderFull;
                                    
                                    // Pausing is allowed again from this point, and the game
                                    // enters Run.
                                    levelManager.isPauseingEnabled = true;
                                    gameState = GamePlayState.Run;
                                    // The current gun's rotation is zeroed before being copied, so
                                    // the selected weapon starts level.
                                    player.currentGun.body.EulerRotation = new Vector3(0, 0, 0);
                                  
                                    
                                    
                                    //For other weapons replacing the player.currentGun
                                    player.gun = Player.lstAvailableWeapons[GameTemplateUpdated.Player.selectedWeapon];

                                    

                                    if (player.gun != null)
                                    {
                                        // The selected gun takes over the current gun's position
                                        // and rotation, rebuilds its world transform, and then
                                        // becomes currentGun.
                                        player.gun.body.Position = player.currentGun.body.Position;
                                        player.gun.body.EulerRotation = player.currentGun.body.EulerRotation;
                                        player.gun.UpdateWorld();
                                        player.currentGun = player.gun;
                                        // The aim marker sits 5 units below a gun that is at
                                        // height 5 or more, and level with a lower gun. For
                                        // example, a gun at Y 7 puts the aim at Y 2, and a gun at
                                        // Y 3 puts it at Y 3.
                                        if (player.currentGun.body.Position.Y >= 5)
                                        {
                                            player.missleLancherAim.body.Position = player.currentGun.body.Position - new Vector3(0, 5, 0);
                                        }
                                        else
                                        {
                                            player.missleLancherAim.body.Position = player.currentGun.body.Position;
                                        }
                                        // The gun becomes the avatar's prop and starts hidden. The
                                        // camera-mode branch below decides whether it is shown.
                                        GameTemplateUpdated.SceneEnv.avatarProp = player.currentGun;
                                        GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.Hidden;
                                    }
                                    
                                    // First person puts the camera just above and behind the gun,
                                    // looking 30 units ahead on Z. The avatar is hidden and the
                                    // gun shown. This branch uses avatarObject without a null
                                    // check, so an avatar must exist when fpsCamOn is set.
                                    if (player.fpsCamOn)
                                    {
                                        player.camOffset = new Vector3(0, 1f, 1.5f);
                                        player.camLookOffset = new Vector3(0, 0, -30);
                                        player.rotation.X = MathHelper.Clamp(player.rotation.X, 0.07f, 0.5f);
                                        GameTemplateUpdated.SceneEnv.avatarObject.Visibility = ObjectVisibility.Hidden;
                                        GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderFull;
                                    }

                                    else
                                    {
                                        // Third person places the camera 15 up and 35 back,
                                        // looking at a point 5 units above the target. The missile
                                        // aim marker is hidden, and the avatar and its prop are
                                        // shown only when they exist.
                                        player.camOffset = new Vector3(0, 15f, 35);
                                        player.camLookOffset = new Vector3(0, 5, 0);
                                        player.missleLancherAim.sceneObject.Visibility = ObjectVisibility.Hidden;
                                        if (GameTemplateUpdated.SceneEnv.avatarObject != null)
                                        {
                                            GameTemplateUpdated.SceneEnv.avatarObject.Visibility = ObjectVisibility.RenderFull;
                                            if(GameTemplateUpdated.SceneEnv.avatarProp!=null)
                                            {
                                                GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderFull;
                                            }
                                        }
                                    }
                                    // Pitch is held in [0.07, 0.5] in both camera modes.
                                    player.rotation.X = MathHelper.Clamp(player.rotation.X, 0.07f, 0.5f);

                                }
                            }
                            break;
                        #endregion

                        #region EndTransaition
                        // The end text is chosen again on every frame of the transition. A dead
                        // player gets "Try Again?", and a living one gets "Ready for more?" unless
                        // the last level is done: level 12 or higher in adventure, or 20 or higher
                        // in wipeout, which shows "Congratulations!!!".
                        case GamePlayState.EndTransition:
                            // Reset for EndTransition

                            if(GameTemplateUpdated.Player.Health<=0)
                            {
                                levelEndScreenText = "Try Again?";
                            }
                            else
                            {
                                levelEndScreenText = "Ready for more?";
                            }
                            if (GameTemplateUpdated.SceneEnv.gameTheme == GameTheme.Adventure)
                            {
                                if (GameTemplateUpdated.SceneEnv.currentLevel >= 12 && Player.Health > 0)
                                {
                                    levelEndScreenText = "Congratulations!!!";

                                }
                            }
                            else
                            {
                                if (GameTemplateUpdated.SceneEnv.currentLevel >= 20 && Player.Health > 0)
                                {
                                    levelEndScreenText = "Congratulations!!!";

                                }
                            }


                            // This uses the same fade as StartTransition, sharing bgLayerDepth and
                            // highestReached. That is why StartTransition leaves both back at 0
                            // and false when it finishes.
                            isDrawTrasitionTexture = true;

                            if (!highestReached)
                            {
                                bgLayerDepth += 0.05f;
                                bgcolor = new Color(new Vector4(1, 1, 1, bgLayerDepth));

                                if (bgLayerDepth >= 1f)
                                {
                                    highestReached = true;

                                    isTransition = false;


                                }


                            }
                            else
                            {
                                bgLayerDepth -= 0.05f;
                                bgcolor = new Color(new Vector4(1, 1, 1, bgLayerDepth));
                                if (bgLayerDepth <= 0f)
                                {

                                    // At the bottom of the fade, the game moves to LevelEndScreen
                                    // with rumble stopped. bgLayerDepth is left at 0 for the next
                                    // transition.
                                    bgLayerDepth = 0f;
                                    highestReached = false;
                                    gameState = GamePlayState.LevelEndScreen;
                                    bgLayerDepth = 0;
                                    SceneEnv.LeftVibration = 0;
                                    SceneEnv.RightVibration = 0;
                                    UpdateVibration();


                                }
                            }


                            break;
                        #endregion

                        #region LevelRestart
                        // Replays the current level. Adventure steps currentLevel back by one and
                        // goes to the mini game. Wipeout steps it back and then forward again, so
                        // level 5 becomes 4 and then 5 before StartTransition rebuilds it. At
                        // level 0, wipeout ends up at 1.
                        case GamePlayState.LevelReStart:

                            //Performing level restart

                            if (SceneEnv.currentLevel >= 1)
                                GameTemplateUpdated.SceneEnv.currentLevel--;


                            // LevelRestart runs after the level adjustment and before pausing is
                            // disabled. StartTransition re-enables pausing.
                            LevelRestart();
                            levelManager.isPauseingEnabled = false;
                            if (GameTemplateUpdated.SceneEnv.gameTheme == GameTheme.Adventure)
                            {
                                gameState = GamePlayState.MiniGame;
                            }
                            else
                            {
                                GameTemplateUpdated.SceneEnv.currentLevel++;
                                gameState = GamePlayState.StartTransition;//Just restarting the level
                            }


                            break;
                        #endregion

                        #region LevelDone


                        // Prepares the next level: the shot counter resets, the target grows by 10
                        // with the alive count matched to it, and two minutes are added to
                        // totalTime.
                        case GamePlayState.LevelDone:

                            GameTemplateUpdated.SceneEnv.NoofAliensShot = 0;
                            GameTemplateUpdated.SceneEnv.totalAlientobeShot += 10;
                            GameTemplateUpdated.SceneEnv.noOfAliensAlive = GameTemplateUpdated.SceneEnv.totalAlientobeShot;
                            

                             totalTime += new TimeSpan(0, 2, 0);

                             LevelRestart();
                             levelManager.isPauseingEnabled = false;
                             // Adventure finishes after level 12 and wipeout after level 20.
                             // Reaching the limit resets the whole run and returns to the menu;
                             // otherwise adventure goes to the mini game and wipeout moves
                             // straight to the next level.
                             if (GameTemplateUpdated.SceneEnv.gameTheme == GameTheme.Adventure)
                             {

                                 if (GameTemplateUpdated.SceneEnv.currentLevel >= 12)
                                 {
                                     // Level 0 is set first because the next lines read
                                     // lstTargetpoints at the new level, so that list must have at
                                     // least one entry.
                                     GameTemplateUpdated.SceneEnv.currentLevel = 0;

                                     #region Clearing_out_Shop_Stuffs

                                     CharacterblinkPos = new Vector2(0, 0);
                                       
                                     PlayerMinigamePos = lstTargetpoints[GameTemplateUpdated.SceneEnv.currentLevel];
                                     // The kill target goes back to 20, the same value
                                     // LevelEndScreen computes for level 1, and money, score and
                                     // grenades are cleared.
                                     GameTemplateUpdated.SceneEnv.totalAlientobeShot = 20;
                                     GameTemplateUpdated.SceneEnv.noOfAliensAlive = GameTemplateUpdated.SceneEnv.totalAlientobeShot;
                                     GameTemplateUpdated.Player.MoneyLeft = 0;

                                     GameTemplateUpdated.SceneEnv.Score = 0;
                                     GameTemplateUpdated.SceneEnv.NoGrenadesLeft = 0;
                                     // Weapon state is reset just as Powerup does it: five items
                                     // unbought with no bullets, and item 0 owned and selected.
                                     for (int index = 0; index < 5; index++)
                                     {
                                         GameTemplateUpdated.Player.lstMachineItem[index].IsBought = false;
                                         GameTemplateUpdated.Player.lstMachineItem[index].totalbullets = 0;
                                     }
                                     GameTemplateUpdated.Player.lstAvailableWeapons.Clear();
                                     GameTemplateUpdated.Player.selectedWeapon = 0;
                                     GameTemplateUpdated.Player.lstAvailableWeapons.Add(GameTemplateUpdated.Player.lstMachineItem[0]);

                                     GameTemplateUpdated.Player.lstMachineItem[0].IsBought = true;
                                     #endregion
                                     // Engine and game state both return to the menu. Menu screen
                                     // 10 is activated with the save-or-continue prompt and woken,
                                     // and the gamepad lock set at StartScreen is released.
                                     Engine.StateOfGame = StateOfGame.Menu; //back to menu.
                                     gameState = GamePlayState.StartScreen; //back to menu.


                                     levelManager.MenuSystem.MenuState = MenuState.YesorNoSaveContinue;
                                     levelManager.levelCompletionFlag = true;
                                     levelManager.levelManagerState = LevelManagerState.AfterLevelComplete;
                                     levelManager.MenuSystem.ActiveScreen = levelManager.MenuSystem.MenuScreens[10];
                                     levelManager.MenuSystem.ActiveScreen.WakeUp();
                                     Engine.LockGamePaddevice = false;

                                 }
                                 else
                                 {
                                     gameState = GamePlayState.MiniGame;
                                 }
                             }
                             else
                             {
                                 // Wipeout reset after level 20, matching the adventure reset
                                 // above.
                                 if (SceneEnv.currentLevel >= 20)
                                 {
                                     SceneEnv.currentLevel = 0;
                                     #region Clearing_out_Shop_Stuffs
                                     CharacterblinkPos = new Vector2(0, 0);
                                     PlayerMinigamePos = lstTargetpoints[GameTemplateUpdated.SceneEnv.currentLevel];
                                     SceneEnv.totalAlientobeShot = 20;
                                     SceneEnv.noOfAliensAlive = SceneEnv.totalAlientobeShot;
                                     Player.MoneyLeft = 0;
                                     SceneEnv.Score = 0;
                                     SceneEnv.NoGrenadesLeft = 0;

                                     for (int index = 0; index < 5; index++)
                                     {
                                         Player.lstMachineItem[index].IsBought = false;
                                         Player.lstMachineItem[index].totalbullets = 0;
                                     }
                                     Player.lstAvailableWeapons.Clear();
                                     Player.selectedWeapon = 0;
                                     Player.lstAvailableWeapons.Add(Player.lstMachineItem[0]);

                                     Player.lstMachineItem[0].IsBought = true;
                                     #endregion
                                     Engine.StateOfGame = StateOfGame.Menu; //back to menu.
                                     gameState = GamePlayState.StartScreen; //back to menu.

                                     levelManager.MenuSystem.MenuState = MenuState.YesorNoSaveContinue;
                                     levelManager.levelCompletionFlag = true;
                                     levelManager.levelManagerState = LevelManagerState.AfterLevelComplete;
                                     levelManager.MenuSystem.ActiveScreen = levelManager.MenuSystem.MenuScreens[10];
                                     levelManager.MenuSystem.ActiveScreen.WakeUp();
                                     Engine.LockGamePaddevice = false;

                                 }
                                 else
                                 {

                                     // Wipeout moves straight to the next level through the fade,
                                     // with no mini game in between.
                                     GameTemplateUpdated.SceneEnv.currentLevel++;
                                     gameState = GamePlayState.StartTransition;//Going on to next level
                                 }
                             }
                            break;
                        #endregion

                        #region LevelEndScreen
                        case GamePlayState.LevelEndScreen:
                            // While health is zero or below, the restart flag is raised and
                            // LevelRestartReset runs on every frame spent on this screen, not just
                            // once.
                            if (Player.Health <= 0)
                            {
                                GameTemplateUpdated.SceneEnv.IsLevelRestarted = true;
                                LevelRestartReset();
                            }
                            // A confirms. A dead player goes to LevelReStart; a living one goes to
                            // LevelDone.
                            if (Engine.KeyBoardDevice.IsKeyDown(Keys.A) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                            {
                                if (Player.Health <= 0)
                                {
                                    gameState = GamePlayState.LevelReStart;
                                    
                                    GameTemplateUpdated.SceneEnv.NoofAliensShot = 0;
                                    // The kill target is rebuilt from the level: 20 + (level − 1)
                                    // × 10. For example, level 3 gives 40 and level 1 gives 20.
                                    GameTemplateUpdated.SceneEnv.totalAlientobeShot = 20 + (GameTemplateUpdated.SceneEnv.currentLevel - 1) * 10;
                                    GameTemplateUpdated.SceneEnv.noOfAliensAlive = GameTemplateUpdated.SceneEnv.totalAlientobeShot;
                                    // SceneEnv.Reset runs after the counters are set, and before
                                    // LevelReStart adjusts the level on the next frame.
                                    GameTemplateUpdated.SceneEnv.Reset();
                                }
                                else
                                {
                                    gameState = GamePlayState.LevelDone;
                                }
                                
                            }
                            else if (Engine.KeyBoardDevice.IsKeyDown(Keys.Y) || Engine.GamePadDevice.WasButtonPressed(Buttons.X))
                            {
                                // The Y key or X button opens the shop, with rumble stopped first.
                                // This runs only when A was not pressed.
                                SceneEnv.LeftVibration = 0;
                                SceneEnv.RightVibration = 0;
                                UpdateVibration();


                                gameState = GamePlayState.Shoppingscreen;
                            }
                            break;
                        #endregion

                        #region IntroScreen
                        case GamePlayState.IntroScreen:
                            // This reads the class's own keyboardDevice rather than
                            // Engine.KeyBoardDevice.
                            if (keyboardDevice.IsKeyDown(Keys.X) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                            {
                                gameState = GamePlayState.MiniGame;
                            }
                            break;
                        #endregion

                        #region ObjectiveScreen
                        // Two ways out of this screen. If it was reached without
                        // isPausedForObjectives, A starts the level from a fresh fade. Y returns
                        // to Run, restoring the gun and camera the same way StartTransition does.
                        case GamePlayState.ObjectiveScreen:

                            if (!isPausedForObjectives)
                            {
                                if (keyboardDevice.IsKeyDown(Keys.X) || Engine.GamePadDevice.WasButtonPressed(Buttons.A))
                                {
                                    // Camera, gun position and fade state are reset so
                                    // StartTransition begins from alpha 0 on its rising half.
                                    player.camOffset = new Vector3(0, 15f, 35);
                                    player.camLookOffset = new Vector3(0, 5, 0);

                                    player.currentGun.body.Position = new Vector3(0, 0, 0);
                                    bgLayerDepth = 0;
                                    isTransition = true;
                                    highestReached = false;
                                    gameState = GamePlayState.StartTransition;
                                }
                            }

                            // This path uses avatarObject and avatarProp without null checks in
                            // both camera modes, so both must exist when Y is pressed here.
                            if (Engine.GamePadDevice.WasButtonPressed(Buttons.Y))
                            {
                                gameState = GamePlayState.Run;
                                player.currentGun.body.EulerRotation = new Vector3(0, 0, 0);
                                if (player.gun != null)
                                {
                                    player.gun.body.Position = player.currentGun.body.Position;
                                    player.gun.body.EulerRotation = player.currentGun.body.EulerRotation;
                                    player.gun.UpdateWorld();
                                    player.currentGun = player.gun;
                                    if (player.currentGun.body.Position.Y >= 5)
                                    {
                                        player.missleLancherAim.body.Position = player.currentGun.body.Position - new Vector3(0, 5, 0);
                                    }
                                    else
                                    {
                                        player.missleLancherAim.body.Position = player.currentGun.body.Position;
                                    }
                                    GameTemplateUpdated.SceneEnv.avatarProp = player.currentGun;
                                    GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.Hidden;
                                }
                                if (player.fpsCamOn)
                                {
                                    player.camOffset = new Vector3(0, 1f, 1.5f);
                                    player.camLookOffset = new Vector3(0, 0, -30);
                                    player.rotation.X = MathHelper.Clamp(player.rotation.X, 0.07f, 0.5f);
                                    GameTemplateUpdated.SceneEnv.avatarObject.Visibility = ObjectVisibility.Hidden;
                                    GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderFull;
                                }
                                else
                                {
                                    player.camOffset = new Vector3(0, 15f, 35);
                                    player.camLookOffset = new Vector3(0, 5, 0);
                                    GameTemplateUpdated.SceneEnv.avatarObject.Visibility = ObjectVisibility.RenderFull;
                                    GameTemplateUpdated.SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.RenderFull;
                                    
                                }
                                // Pitch is clamped again after the mode switch, then pausing is
                                // re-enabled and the objectives flag cleared so Run can open the
                                // screen again.
                                player.rotation.X = MathHelper.Clamp(player.rotation.X, 0.07f, 0.5f);
                                levelManager.isPauseingEnabled = true;

                                isPausedForObjectives = false;

                            }
                            break;
                        #endregion

                        // isMoveTex is raised on every mini-game frame, and MovePlayerafterZoom
                        // does that state's work.
                        case GamePlayState.MiniGame:
                            isMoveTex = true;
                            MovePlayerafterZoom();

                            break;
                    }

                    #region my code
                    // Background music is handled only in Menu and Run. It starts when a GameSound
                    // exists, the game has not recorded control yet, and MediaPlayer reports that
                    // the game controls playback.
                    if (gameState == GamePlayState.Menu || gameState == GamePlayState.Run)
                    {
                        if (Engine.GameSound != null && !gameHasControl && MediaPlayer.GameHasControl)
                        {
                            MediaPlayer.Play(Engine.GameSound.mBackgroundMusic);

                            gameHasControl = true;
                        }

                        // gameHasControl follows MediaPlayer.GameHasControl every frame. If the
                        // user's own music takes over, the flag drops to false, and once control
                        // comes back the background track starts again.
                        gameHasControl = MediaPlayer.GameHasControl;
                    }
                    #endregion
                }
                else
                {
                    // While Loading, a back-to-menu request returns to StartScreen and resets the
                    // scene. Sound and vibration are resumed whether or not that happens.
                    if (LevelManager.IsBacktoMenuCalled)
                    {
                        gameState = GamePlayState.StartScreen;
                        BackToMenuReset();
                    }

                    ResumeSound_Vibration();
                }

            }
            else
            {
                // Sound and vibration are paused on every frame that the window is inactive or the
                // engine is paused.
                PauseSound_Vibration();
            }

            // Engine.Update is held back while the loader thread runs. base.Update always runs, so
            // the game's registered components keep updating.
            if (!threadFlag)
                Engine.Update(gameTime);
            base.Update(gameTime);
        }

       

    }
}
