/*
 * Runs the game-flow side of the main game class: picking the controller, pausing and resuming
 * music and rumble, resetting a run back to the menu, restarting a level, moving the minigame
 * marker between target points, placing path arrows and running the in-game weapon shop. Nearly
 * all state lives in shared static holders (`Engine`, `SceneEnv`, `Player`), so these methods
 * mostly read and overwrite those fields. `promptCallBack` ends in `BackToMenuReset`, which calls
 * `LevelRestart`, which in Adventure mode calls `GetPlayerMiniGamePos`. `MovePlayerafterZoom` and
 * `Shopping` read input or advance state once per call, so they expect to be called every frame.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using DPSF;
using DPSF.ParticleSystems;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Editor;

using YEngine;
using GameTemplateUpdated;

namespace AlienHideout
{
    public partial class TemplateGame : Game
    
    {
        /// <summary>
        /// Scans all four controller slots and makes `Engine.GamePadDevice` the last connected,
        /// active, non-guitar pad it finds. The loop never breaks, so if pads 0 and 2 are both
        /// active, pad 2 (`gamePadDevice3`) wins.
        /// </summary>
        private void SelectGamePadDevice()
        {
            // Selection is skipped while the device is locked; `BackToMenuReset` clears the lock
            // so a new pad can be picked on the menu.
            if (!Engine.LockGamePaddevice)
            {
                for (int i = 0; i < 4; i++)
                {
                    // This field is overwritten on every pass, so after the loop it holds the
                    // state of the fourth slot, not of the chosen pad.
                    this.gamePadState = GamePad.GetState((PlayerIndex)i);


                    // Both guitar controller types are excluded, so an active guitar never becomes
                    // the game's pad.
                    if (this.IsControllerActive(this.gamePadState) && (GamePad.GetCapabilities((PlayerIndex)i).GamePadType != GamePadType.Guitar) && (GamePad.GetCapabilities((PlayerIndex)i).GamePadType != GamePadType.AlternateGuitar))
                    {
                        // Maps the slot index to one of four pre-built device wrappers; an index
                        // outside 0–3 cannot occur because the loop stops at 3.
                        switch (i)
                        {
                            case 0:
                                Engine.GamePadDevice = gamePadDevice1;
                                break;

                            case 1:
                                Engine.GamePadDevice = gamePadDevice2;
                                break;
                            case 2:
                                Engine.GamePadDevice = gamePadDevice3;
                                break;
                            case 3:
                                Engine.GamePadDevice = gamePadDevice4;
                                break;

                        }
                    }
                   
                    
                }
            }
        }
        /// <summary>
        /// Callback to determine if a player has selected the exit option
        /// </summary>
        /// <param name="result">Asynchronous result</param>
        private void promptCallBack(IAsyncResult result)
        {
            // Completes the Guide message box; the reset steps that follow run for every
            // completion, without branching on the returned button index.
            int? messageBoxResult = Guide.EndShowMessageBox(result);
            // Level-manager conditions are reset and the level is flagged as finished before the
            // game state is cleared and the full menu reset runs.
            levelManager.BacktoMenuResetConditions();
            level1.LevelThresholdReached = true;
            this.gameState = GamePlayState.None;
            this.BackToMenuReset();
        }

        /// <summary>
        /// Resume Game
        /// </summary>
        private void ResumeSound_Vibration()
        {
            // Music and game sounds resume only when the media player is paused, so calling this
            // while music is playing or stopped leaves audio alone.
            if (MediaPlayer.State == MediaState.Paused)
            {
                MediaPlayer.Resume();
                this.gameAudio.ResumeSound();
            }

            // Rumble is resumed only while the element at index 1 of `level1` is visible and the
            // pad reports its vibration as paused.
            if (level1[1].Visible)
                if (Engine.GamePadDevice.vibrationPaused)
                    Engine.GamePadDevice.ResumeVibration();
        }

        /// <summary>
        /// Returns a run to menu defaults: score, money, grenades, kill counters, timer, alien
        /// quota and the weapon inventory are reset, then `LevelRestart` hides the world objects.
        /// Finally the level manager is set to the main menu.
        /// </summary>
        private void BackToMenuReset()
        {
            this.trailOnce = false;
            LevelManager.IsBacktoMenuCalled = false;
            // Puts the gun body back at a fixed start position in the scene.
            this.player.currentGun.body.Position = new Vector3(-196.079f, 5.0f, -96.503f);
            SceneEnv.currentLevel = 0;
            CharacterblinkPos = new Vector2(1.0f, 1.0f);
            SceneEnv.Score = 0;
            Player.MoneyLeft = 0;
            SceneEnv.NoGrenadesLeft = 0;
            SceneEnv.ChkkillinAliens.Reset();
            // The round timer restarts at two minutes.
            this.totalTime = new TimeSpan(0, 2, 0);
            SceneEnv.NoofAliensShot = 0;
            // The alien quota is set to 20, and the alive count is copied from it, so both start
            // at 20.
            SceneEnv.totalAlientobeShot = 20;
            SceneEnv.noOfAliensAlive = SceneEnv.totalAlientobeShot;
            SceneEnv.Reset();
            // Clears ownership and bullets on the first five shop items; this expects
            // `lstMachineItem` to hold at least five entries.
            for (int i = 0; i < 5; i++)
            {
                Player.lstMachineItem[i].IsBought = false;
                Player.lstMachineItem[i].totalbullets = 0;
            }

            // Only item 0 is owned after a reset; it is the sole available weapon, and
            // `selectedWeapon` 0 points at it.
            Player.lstMachineItem[0].IsBought = true;
            Player.lstAvailableWeapons.Clear();
            Player.selectedWeapon = 0;
            Player.lstAvailableWeapons.Add(Player.lstMachineItem[0]);
            // Runs after `currentLevel` was set to 0, so in Adventure mode the minigame position
            // is taken from target 0.
            LevelRestart();

            // Rumble strength is zeroed so no vibration carries over into the menu.
            SceneEnv.LeftVibration = 0.0f;
            SceneEnv.RightVibration = 0.0f;
            this.levelManager.levelManagerState = LevelManagerState.MainMenu;
            
            this.level1.Initialized = true;
            
            // Unlocking lets `SelectGamePadDevice` pick a controller again.
            Engine.LockGamePaddevice = false;
         }
        #region PauseSound


        /// <summary>
        /// pause Game
        /// </summary>
        private void PauseSound_Vibration()
        {
            // Counterpart of `ResumeSound_Vibration`: music and game sounds pause only when music
            // is playing. Unlike resume, the rumble pause below has no visibility check.
            if (MediaPlayer.State == MediaState.Playing)
            {
                MediaPlayer.Pause();
                this.gameAudio.PauseSound();
            }

            // Pauses rumble only if it is not already paused, so repeated calls do not pause it
            // twice.
            if (!Engine.GamePadDevice.vibrationPaused)
                Engine.GamePadDevice.PauseVibration();
        }
        #endregion
        /// <summary>
        /// Only marks assets as loaded; no content is loaded here.
        /// </summary>
        private void InitializeAssets()
        {
            this.loaded = true;
         }

        /// <summary>
        /// Saves a high-score entry with the player name from the menu system, the given level and
        /// kill count, and the current theme written as text.
        /// </summary>
        private void UpdateScoreData(int level, int zombiesKilled)
        {

            HighScores.SaveHighScore( this.levelManager.MenuSystem.PlayerName,level, zombiesKilled, SceneEnv.gameTheme.ToString());
            
        }

        #region Character

        /// <summary>
        /// Builds a new avatar from the engine's renderer and description, each call replacing
        /// `SceneEnv.avatarObject`. The avatar is made visible to all and placed at the current
        /// `world` matrix. The scene's resource manager then takes ownership of the renderer before
        /// the avatar is submitted to the avatar manager.
        /// </summary>
        public void AddAvatar()
        {

            SceneEnv.avatarObject = new Avatar(Engine.avatarRenderer, Engine.avatarDescription);
            SceneEnv.avatarObject.Visibility = ObjectVisibility.All;
            SceneEnv.avatarObject.World = world;
            // assign avatar ownership to scene

            sceneInterface.ResourceManager.AssignOwnership(Engine.avatarRenderer);

            // submit avatar to scene

            sceneInterface.AvatarManager.Submit(SceneEnv.avatarObject);
        }
        #endregion
        public void GameEndConditions()
        {
           
                             
              
        }

        /// <summary>
        /// Prepares a level to be played again: health goes back to 100 and the objective pause is
        /// cleared. Aliens, crop machines and UFOs are hidden, and aliens stop generating random
        /// points. In Adventure mode the minigame position is refreshed for
        /// `SceneEnv.currentLevel`.
        /// </summary>
        private void LevelRestart()
        {
            Player.Health = 100;
            this.isPausedForObjectives = false;

            if (SceneEnv.gameTheme == GameTheme.Adventure)
            {
                this.GetPlayerMiniGamePos(SceneEnv.currentLevel);
            }
            // Stopping random-point creation alongside hiding keeps hidden aliens from picking new
            // destinations.
            for (int i = 0; i < SceneEnv.lstAliens.Count; i++)
            {
                SceneEnv.lstAliens[i].createRandomPoint = false;
                SceneEnv.lstAliens[i].body.AnimationSceneObject.Visibility = ObjectVisibility.None;
                
            }

            // Only the first four crop machines are hidden; the list must hold at least four.
            for (int i = 0; i < 4; i++)
            {
                SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility = ObjectVisibility.None;
            }

            for (int i = 0; i < SceneEnv.lstufo.Count; i++)
            {
                SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.None;
            }

            // The avatar, when one exists, is switched to camera-only visibility here, whereas
            // `AddAvatar` makes it visible to all.
            if ((SceneEnv.avatarObject != null))
                SceneEnv.avatarObject.Visibility = ObjectVisibility.Cameras;
        }

        /// <summary>
        /// Target position of the Minigame for a level
        /// </summary>
        public Vector2 GetPlayerMiniGamePos(int Level)
        {

            // Wraps only the exact value `lstTargetpoints.Count` back to 0; with 5 targets, level
            // 5 uses target 0. Any other out-of-range value is used as is for the index.
            if (Level == lstTargetpoints.Count)
            {
                Level = 0;
            }
            // The chosen point is stored in `PlayerMinigamePos` as well as returned.
            this.PlayerMinigamePos = this.lstTargetpoints[Level];
            return this.PlayerMinigamePos;
        }

        /// <summary>
        /// Function for Player movement
        /// </summary>
        public void MovePlayerafterZoom()
        {
            //if player reaches last destination, start again from the first one
            if (SceneEnv.currentLevel == this.lstTargetpoints.Count)
            {
                // Wrapping also snaps the marker back to its start at (1,1), so the path restarts
                // from the beginning.
                SceneEnv.currentLevel = 0;
                this.CharacterblinkPos = new Vector2(1.0f, 1.0f);
            }
            // The marker moves only while `isMoveTex` is set; arrival clears it, so each set moves
            // the marker to exactly one target.
            if (isMoveTex == true)
            {
                // The marker steps one unit per call toward the target until it is within 1.0.
                // From (1,1) to (11,1) it reaches (10,1) after nine moving calls, and the tenth
                // call counts as arrival. Normalizing is only done when the distance is over 1, so
                // the vector is never zero.
                if (Vector2.Distance(this.CharacterblinkPos, this.lstTargetpoints[SceneEnv.currentLevel]) > 1.0f)
                {

                    // Adds a unit-length step in the direction of the current target.
                    this.CharacterblinkPos += Vector2.Normalize(this.lstTargetpoints[SceneEnv.currentLevel] - this.CharacterblinkPos);
                }
                else
                {
                    // On arrival, movement stops, the level index advances to the next target, a
                    // chime plays and pausing is disabled until something re-enables it.
                    this.isMoveTex = false;
                    SceneEnv.currentLevel++;
                    Engine.GameSound.SoundName = "ting_sound_2";
                    Engine.GameSound.PlaySound();
                    this.levelManager.isPauseingEnabled = false;
                    // In Adventure mode both branches clear the UFO-burned and first
                    // crop-machine-killed flags and open the objective screen; other themes go
                    // straight to the start transition.
                    if (SceneEnv.gameTheme == GameTheme.Adventure)
                    {
                     if (SceneEnv.currentLevel == 1)
                        {
                            SceneEnv.IsUFOburned = false;   
                            SceneEnv.CCM1_Killed = false;
                            gameState = GamePlayState.ObjectiveScreen;

                        }
                        else
                        {
                        SceneEnv.IsUFOburned = false;   
                        SceneEnv.CCM1_Killed = false;

                            gameState = GamePlayState.ObjectiveScreen;
                    }
                    }
                    else
                    {
                        gameState = GamePlayState.StartTransition;
                    }
                   
                }
            }
        }

        #region Arrows
        /// <summary>
        ///Path Position generation for arrow 
        /// </summary>
        public void PositionArrows()
        {
            // Each arrow gets a fixed ground position and a yaw in degrees converted to radians.
            // Indices 0–10 are used, so the list needs at least eleven arrows. Index 5 is left
            // untouched, and index 9 keeps whatever rotation it already had.
            lstarrow[0].body.Position = new Vector3(-140.7f, 0.5f, -67.3f);
            lstarrow[0].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(75), 0);

            lstarrow[1].body.Position = new Vector3(-124.9f, 0.5f, -42.53f);
            lstarrow[1].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(-30), 0);

            lstarrow[2].body.Position = new Vector3(-100, 0.5f, -27.5f);
            lstarrow[2].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(100), 0);

            lstarrow[3].body.Position = new Vector3(-55.5f, 0.5f, 0);
            lstarrow[3].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(26), 0);

            lstarrow[4].body.Position = new Vector3(-19.5f, 0.5f, 3.5f);
            lstarrow[4].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(139), 0);

            lstarrow[6].body.Position = new Vector3(26.4f, 0.5f, 33.8f);
            lstarrow[6].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(66.5f), 0);

            lstarrow[7].body.Position = new Vector3(69.6f, 0.5f, 26.8f);
            lstarrow[7].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(132), 0);

            lstarrow[8].body.Position = new Vector3(111.5f, 0.5f, 9);
            lstarrow[8].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(95.0f), 0);

            lstarrow[9].body.Position = new Vector3(135.8f, 0.5f, 31);

            lstarrow[10].body.Position = new Vector3(156.5f, 0.5f, 73.5f);
            lstarrow[10].body.EulerRotation = new Vector3(0, MathHelper.ToRadians(65), 0);
            // Every arrow's height is then forced to 3.0, replacing the 0.5 set above, and its
            // world matrix is rebuilt so the new transform takes effect.
            for (int i = 0; i < lstarrow.Count; i++)
            {
                lstarrow[i].body.Position = new Vector3(lstarrow[i].body.Position.X, 3.0f, lstarrow[i].body.Position.Z);
                lstarrow[i].UpdateWorld();

            }

        }
        #endregion

        /// <summary>
        /// Resetting for level 2
        /// </summary>
        public void LevelStart()
        {
            // Starts play on a level: the objective pause is cleared, the gun is moved to (0, 1.5,
            // 0), and every path arrow is hidden.
            this.isPausedForObjectives = false;
            
            

            player.currentGun.body.Position = new Vector3(0.0f, 1.5f, 0.0f);
            for (int i = 0; i < lstarrow.Count; i++)
            {
                lstarrow[i].sceneObject.Visibility = ObjectVisibility.None;
            }

        }

        /// <summary>
        /// All in-Game weapons to be created
        /// </summary>
        private void Shopping()
        {
            
            // Right input (R key, d-pad or left stick) moves the shop highlight forward with
            // wraparound. With five items, moving right from item 4 gives 5, which wraps to 0. The
            // old item is deselected before the index changes, so exactly one item stays flagged
            // as selected.
            if (Engine.KeyBoardDevice.WasKeyPressed(Keys.R) || Engine.GamePadDevice.WasButtonPressed(Buttons.DPadRight) || Engine.GamePadDevice.WasButtonPressed(Buttons.LeftThumbstickRight))
            {
                Player.lstMachineItem[Player.selectedGunItem].isSelected = false;
                Player.selectedGunItem++;
                if (Player.selectedGunItem == Player.lstMachineItem.Count)
                {
                    Player.selectedGunItem = 0;
                }
                Player.lstMachineItem[Player.selectedGunItem].isSelected = true;

            }
            else if (Engine.KeyBoardDevice.WasKeyPressed(Keys.L) || Engine.GamePadDevice.WasButtonPressed(Buttons.DPadLeft) || Engine.GamePadDevice.WasButtonPressed(Buttons.LeftThumbstickLeft))
            {
                // Left input moves the highlight back; going below 0 wraps to the last item.
                Player.lstMachineItem[Player.selectedGunItem].isSelected = false;
                Player.selectedGunItem--;
                // Stepping back from item 0 gives -1, which becomes `Count - 1`.
                if (Player.selectedGunItem == -1)
                {
                    Player.selectedGunItem = Player.lstMachineItem.Count - 1;
                }
                Player.lstMachineItem[Player.selectedGunItem].isSelected = true;
            }


            // Confirming with A buys the highlighted gun, or buys an ammo box if the gun is
            // already owned. A purchase needs `MoneyLeft` at least equal to the price: with 100
            // money and a price of 100 the buy succeeds and leaves 0. A beep plays when there is
            // not enough money. Indices outside 0–4 match no case, so nothing happens.
            if ((Engine.GamePadDevice.WasButtonPressed(Buttons.A)) || Engine.KeyBoardDevice.WasKeyPressed(Keys.A))
            {
                switch (Player.selectedGunItem)
                {
                    case 0:

                        // Item 0 can only be bought as a gun; once it is owned, pressing A on it
                        // does nothing.
                        if (!(Player.lstMachineItem[Player.selectedGunItem].IsBought))
                        {

                            if (!(Player.MoneyLeft < Player.lstMachineItem[Player.selectedGunItem].GunPrice))
                            {


                                Player.lstMachineItem[Player.selectedGunItem].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[Player.selectedGunItem].GunPrice;
                                // The displayed score is set to the remaining money after every
                                // purchase, so the two values stay in step while shopping.
                                SceneEnv.Score = Player.MoneyLeft;
                                // A bought gun is appended to the available-weapons list, in the
                                // order of purchase.
                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[Player.selectedGunItem]);

                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {

                        }
                        break;

                    case 1:

                        if (!(Player.lstMachineItem[Player.selectedGunItem].IsBought))
                        {

                            if (!(Player.MoneyLeft < Player.lstMachineItem[Player.selectedGunItem].GunPrice))
                            {


                                Player.lstMachineItem[Player.selectedGunItem].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[Player.selectedGunItem].GunPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[Player.selectedGunItem]);

                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {

                            // Ammo prices and counts are read from `lstWeapon` at the same index
                            // used for `lstMachineItem`, so the two lists must line up by
                            // position.
                            if (!(Player.MoneyLeft < Player.lstWeapon[Player.selectedGunItem].AmmunoPrice))
                            {

                                Player.lstWeapon[Player.selectedGunItem].noOfAmmunoBox += 1;
                                // One box adds that weapon's `noOfRoundsPerBox` to its bullet
                                // total.
                                Player.lstWeapon[Player.selectedGunItem].totalbullets += Player.lstWeapon[Player.selectedGunItem].noOfRoundsPerBox;
                                Player.MoneyLeft -= Player.lstWeapon[Player.selectedGunItem].AmmunoPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        break;

                    case 2:

                        if (!(Player.lstMachineItem[Player.selectedGunItem].IsBought))
                        {

                            if (!(Player.MoneyLeft < Player.lstMachineItem[Player.selectedGunItem].GunPrice))
                            {


                                Player.lstMachineItem[Player.selectedGunItem].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[Player.selectedGunItem].GunPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[Player.selectedGunItem]);

                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {

                            if (!(Player.MoneyLeft < Player.lstWeapon[Player.selectedGunItem].AmmunoPrice))
                            {

                                Player.lstWeapon[Player.selectedGunItem].noOfAmmunoBox += 1;
                                Player.lstWeapon[Player.selectedGunItem].totalbullets += Player.lstWeapon[Player.selectedGunItem].noOfRoundsPerBox;
                                Player.MoneyLeft -= Player.lstWeapon[Player.selectedGunItem].AmmunoPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        break;

                    case 3:

                        if (!(Player.lstMachineItem[Player.selectedGunItem].IsBought))
                        {

                            if (!(Player.MoneyLeft < Player.lstMachineItem[Player.selectedGunItem].GunPrice))
                            {


                                Player.lstMachineItem[Player.selectedGunItem].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[Player.selectedGunItem].GunPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[Player.selectedGunItem]);

                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {

                            if (!(Player.MoneyLeft < Player.lstWeapon[Player.selectedGunItem].AmmunoPrice))
                            {

                                Player.lstWeapon[Player.selectedGunItem].noOfAmmunoBox += 1;
                                Player.lstWeapon[Player.selectedGunItem].totalbullets += Player.lstWeapon[Player.selectedGunItem].noOfRoundsPerBox;
                                Player.MoneyLeft -= Player.lstWeapon[Player.selectedGunItem].AmmunoPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        break;

                    case 4:

                        if (!(Player.lstMachineItem[Player.selectedGunItem].IsBought))
                        {

                            if (!(Player.MoneyLeft < Player.lstMachineItem[Player.selectedGunItem].GunPrice))
                            {


                                Player.lstMachineItem[Player.selectedGunItem].IsBought = true;
                                Player.MoneyLeft -= Player.lstMachineItem[Player.selectedGunItem].GunPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                                Player.lstAvailableWeapons.Add(Player.lstMachineItem[Player.selectedGunItem]);

                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        else
                        {

                            if (!(Player.MoneyLeft < Player.lstWeapon[Player.selectedGunItem].AmmunoPrice))
                            {

                                Player.lstWeapon[Player.selectedGunItem].noOfAmmunoBox++;
                                // For item 4, a box adds a fixed 10 bullets instead of reading
                                // `noOfRoundsPerBox`.
                                Player.lstWeapon[Player.selectedGunItem].totalbullets += 10;
                                Player.MoneyLeft -= Player.lstWeapon[Player.selectedGunItem].AmmunoPrice;
                                SceneEnv.Score = Player.MoneyLeft;
                            }
                            else
                            {
                                Engine.GameSound.SoundName = "beep_sound_1";
                                Engine.GameSound.PlaySound();
                            }
                        }
                        break;
                }
                
            }


            // X leaves the shop for the level-end screen. The pad button fires only on a fresh
            // press, but the keyboard key counts for every frame it is held down.
            if ((Engine.GamePadDevice.WasButtonPressed(Buttons.X)) || Engine.KeyBoardDevice.IsKeyDown(Keys.X))
            {

                gameState = GamePlayState.LevelEndScreen;
          }
             
        }
    }

}
