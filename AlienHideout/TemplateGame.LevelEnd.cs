/*
 * Decides whether the current level is complete and resets per-level state around level completion
 * and restarts. LevelEndedOrnot reads the progress flags and counters kept on SceneEnv, picks the
 * win rule from the game theme and level number, and on success calls LevelAfterReset before
 * returning true. Because of that order, the objective objects are already reset by the time a
 * caller sees true. LevelRestartReset separately restores score, money and grenades from values
 * saved before a restarted level. The file also holds a collision callback that only logs, the
 * game-state enum, and the setup of the looping background music.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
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
        /// Returns true only when every objective for the given level is met, and runs
        /// LevelAfterReset first in that case; it returns false for any theme other than Adventure
        /// or Wipeout and for any level number without a case. For example, on Adventure level 3
        /// with NoofAliensShot 20, totalAlientobeShot 20, MiniBaseDestroyed and IsUFOburned true
        /// but Scientist1_Rescued false, no branch matches, nothing is reset and the result is
        /// false.
        /// </summary>
        public bool LevelEndedOrnot(int Level)
        {
            // Adventure levels each have their own objective mix, while the Wipeout branch below
            // uses one rule for all of its levels.
            if (SceneEnv.gameTheme == GameTheme.Adventure)
            {
                // Adventure has cases 1 to 12, so a Level of 13 or more, or 0, falls out of the
                // switch to the final return false.
                switch (Level)
                {
                    // Level 1 needs only the alien quota and the destroyed mini base.
                    case 1:
                        {
                            // The kill check uses >= rather than ==, so shooting more aliens than
                            // the target still counts as meeting it.
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) & (SceneEnv.MiniBaseDestroyed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Level 2 adds the burned UFO to the level 1 objectives.
                    case 2:
                        {
                            // Because && binds tighter than &, this reads as the quota test
                            // combined with the result of (base destroyed && UFO burned); the
                            // outcome is true only when all three hold.
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) & (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Level 3 is the first to also need a scientist rescued and the CCM1 target
                    // killed.
                    case 3:
                        {
                            // All five conditions must hold, so a single missing rescue keeps the
                            // level running even with the full kill count.
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) & (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.Scientist1_Rescued == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Level 4 needs the quota, mini base, UFO and CCM1 kill but no rescue or
                    // pickup; level 6 uses the same rule.
                    case 4:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Level 5 adds the AMEcollected pickup to the level 4 set; level 8 repeats
                    // this rule.
                    case 5:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.AMEcollected == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Same four objectives as level 4.
                    case 6:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Level 7 needs Scientist2_Rescued rather than the Scientist1 rescue used in
                    // levels 3 and 9.
                    case 7:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.Scientist2_Rescued == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Same objectives as level 5, with the AMEcollected flag required.
                    case 8:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.AMEcollected == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Same objective set as level 3, listed in a different order, which does not
                    // change the result.
                    case 9:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true) && (SceneEnv.Scientist1_Rescued == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Needs the AMEcollected pickup along with the four base objectives; level 12
                    // is identical.
                    case 10:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true) && (SceneEnv.AMEcollected == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Same objectives as level 7, with the second scientist required.
                    case 11:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true) && (SceneEnv.Scientist2_Rescued == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    // Same rule as level 10.
                    case 12:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.MiniBaseDestroyed == true) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true) && (SceneEnv.AMEcollected == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;
                }
            }
            else if (SceneEnv.gameTheme == GameTheme.Wipeout)
            {
                // Wipeout has cases 1 to 20, and all of them test the same three conditions, so a
                // change to the Wipeout rule has to be repeated in every case.
                switch (Level)
                {
                    // Wipeout ignores the mini base, rescues and pickups and needs only the kill
                    // quota, the burned UFO and the CCM1 kill.
                    case 1:
                        {
                            // With NoofAliensShot 15 against a totalAlientobeShot of 20, this is
                            // false whatever the other flags are, and the level carries on.
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 2:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 3:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 4:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 5:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 6:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 7:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 8:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 9:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 10:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 11:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 12:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 13:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 14:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 15:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 16:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 17:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 18:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 19:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;

                    case 20:
                        {
                            if ((SceneEnv.NoofAliensShot >= SceneEnv.totalAlientobeShot) && (SceneEnv.IsUFOburned == true) && (SceneEnv.CCM1_Killed == true))
                            {
                                LevelAfterReset();
                                return true;
                            }
                        }
                        break;
                }
            }
            // Reached when no case matched, when the level's objectives are not all met yet, or
            // when the theme is neither Adventure nor Wipeout.
            return (false);
        }

        /// <summary>
        /// Clears per-level objective state so that completed objectives do not carry into the next
        /// level. It is called from every success branch of LevelEndedOrnot just before that method
        /// returns true.
        /// </summary>
        public void LevelAfterReset()
        {
            // Resets the player's UFO counter to zero so the count for the next level starts
            // fresh.
            SceneEnv.player.counterForUFOs = 0;
            // The bound is fixed at 4, so lstCropMachines must hold at least four entries; a
            // shorter collection throws on indexing.
            for (int i = 0; i < 4; i++)
            {
                // Marks each of the first four crop machines as not alive. Any entries past index
                // 3 keep their current state.
                SceneEnv.lstCropMachines[i].IsAlive = false;
            }
            // Hides the two scientists and the medical equipment by setting their visibility to
            // None. Their rescued and collected flags on SceneEnv are not changed here.
            SceneEnv.scientist1.sceneObject.Visibility = ObjectVisibility.None;
            SceneEnv.scientist2.sceneObject.Visibility = ObjectVisibility.None;
            SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;
        }

        /// <summary>
        /// Puts the player back to the values saved before the level when it is being replayed, so
        /// anything earned or spent in the failed attempt is dropped. It does nothing unless
        /// IsLevelRestarted is set, and it leaves that flag unchanged.
        /// </summary>
        private void LevelRestartReset()
        {
            if (SceneEnv.IsLevelRestarted)
            {
                // Score and Player.MoneyLeft are both restored from levelRestartBeforeScore, so
                // score and money share one saved value on restart.
                SceneEnv.Score = SceneEnv.levelRestartBeforeScore;
                Player.MoneyLeft = SceneEnv.levelRestartBeforeScore;
                // Grenades come from their own saved value, separate from the score and money.
                SceneEnv.NoGrenadesLeft = SceneEnv.levelRestartBeforeGrenades;
            }
        }

        /// <summary>
        /// Its parameters fit the Sunburn collision callback shape: the two objects involved, the
        /// contact point and a ref flag. The body never assigns collisionhandled, so the flag keeps
        /// whatever value the caller passed in.
        /// </summary>
        void OnCollision(IMovableObject collider, IMovableObject collidee,
                                        SynapseGaming.LightingSystem.Collision.
                                                        CollisionPoint worldcollisionpoint,
                                        ref bool collisionhandled)
        {
            // Writes "Bang" to the engine's system console on each call, with the second argument
            // passed as 1.
            SystemConsole.AddMessage("Bang", 1);
        }

        /// <summary>
        /// Private nested enum for the game's screens and phases. None is declared first, so it is
        /// the default value (0) of an uninitialized GamePlayState.
        /// </summary>
        enum GamePlayState
        {
            None, SunburnScreen, FlashScreen, StartScreen, Menu, Run, CheckProfileStorage, StartTransition, EndTransition, GameStart, GameEnd, Shoppingscreen, LevelReStart, LevelDone, LevelEnd, LevelFinishTransisition, LevelEndScreen, EndScreen, MiniGame, Camerazoom, ObjectiveScreen, IntroScreen
        }

        #region Loading

        /// <summary>
        /// Builds the game's sound object, tied to Engine.BackgroundScreen, and registers it on the
        /// engine. The same instance is kept in the gameAudio field and in Engine.GameSound, so a
        /// change made through either reference affects the other.
        /// </summary>
        private void LoadAudio()
        {
            gameAudio = new Sound("gameAudio", Engine.BackgroundScreen);
            gameAudio.Name = "GameAudio";
            // Content path of the background music track, relative to the content root.
            gameAudio.BackGroundSound = "Audio/BackgroundMusic/Harmful or Fatal";
            // Loops the background track, and PlaySimultaniously is turned on as well.
            gameAudio.PlayBackgroundInLoop = true;
            gameAudio.PlaySimultaniously = true;
            // IsDisposable is set to false on this sound object.
            gameAudio.IsDisposable = false;
            // Registers the configured object as the engine's game sound, after all of its
            // properties have been set.
            Engine.GameSound = gameAudio;
        }

        #endregion

        private void LoadHowToPlayXML()
        {

            
        }
    }
}
