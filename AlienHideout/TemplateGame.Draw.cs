/*
 * Renders one frame: first a 3D pass for active gameplay, then a single SpriteBatch pass whose
 * overlays are chosen by gameState, then the framework's own component drawing. The 3D pass opens
 * and closes two frame brackets on the scene objects, draws the scene, skybox and avatar prop
 * inside them, and draws particles after they close. The 2D pass begins one batch that every HUD,
 * menu, transition, objective, shop and loading overlay adds to, and ends it once near the bottom.
 * Several fields are changed on every call, so blink and pop rates follow the frame rate. These
 * include GrenadeOffOn, HealthBoxDrawOn, showScoreScale, counterStealth, blinkEnabled,
 * RotationAngle and the shop's tabPos/armtab.
 */
#region Using Statements
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using YEngine;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using DPSF;
#endregion

namespace AlienHideout
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class TemplateGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The XNA game loop calls this once per frame after Update. It returns early in two cases
        /// (splash still showing, or window inactive), and those exits never open the SpriteBatch,
        /// so they need no matching End. Every other path reaches the single Begin/End pair and the
        /// final base.Draw.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Return early if we're still showing the SynapseLogo splash screen.
            if (!SplashScreenGameComponent.DisplayComplete)
            {
                // While the splash is still running, only the registered drawable components draw.
                // None of the scene or HUD code below runs until
                // SplashScreenGameComponent.DisplayComplete becomes true.
                base.Draw(gameTime);
                return;
            }

            // Clear to a solid background color while the window is inactive.
            if (!IsActive)
            {
                // An inactive window gets only a flat clear, with no 3D scene and no HUD, so
                // whatever was last rendered is replaced by this colour.
                Engine.GraphicsDevice.Clear(Color.DarkSlateGray);

                // Still let the Update() and Draw() happen (at a slower rate)
                // while the window is inactive, for convenience in some cases.
                base.Draw(gameTime);
                // Leaving here is consistent because nothing has been begun yet: no scene frame
                // and no SpriteBatch is open, so nothing needs ending.
                return;
            }

                // Only render the 3D scene while the main game window is active.
                #region Draw and Update Information -->3d model scene etc..
                if (IsActive && level1[1].Visible == true && Engine.StateOfGame == StateOfGame.Running &&
                    (gameState == GamePlayState.Run || gameState == GamePlayState.MiniGame ||
                    gameState == GamePlayState.Camerazoom) && levelManager.levelManagerState != LevelManagerState.MainMenu)
                {
                    // Reached only when level1[1] is visible, the engine is Running, gameState is
                    // Run, MiniGame or Camerazoom, and the level manager is not at its main menu.
                    // The scene state opens first with the current camera view/projection, the
                    // environment and the frame buffers. Everything up to EndFrameRendering below
                    // belongs to this frame.
                    sceneState.BeginFrameRendering(Engine.camera.ViewMatrix, Engine.camera.ProjectionMatrix, gameTime, env,
                        frameBuffers, true);
                    // The scene interface is opened with the scene state that was just begun, so
                    // it has to follow the call above. The two are closed in reverse order further
                    // down.
                    sceneInterface.BeginFrameRendering(sceneState);

                    // render the scene, then skybox.
                    sceneInterface.RenderManager.Render();
                    // The skybox is drawn after the lit scene but still inside the open frame
                    // bracket, so it shares this frame's camera setup.
                    skybox.Draw();

                    // we can perform any custom rendering here...
                    #region  Black Box Rendering
                    if (gameState != GamePlayState.MiniGame && gameState != GamePlayState.ObjectiveScreen)
                    {
                        // Calculate the new transforms for the frame for use in drawing
                        // and also for collision detection on the next frame.
                        if (Engine.avatarRenderer != null)
                        {
                            // Bone transforms are converted only once the avatar renderer reports
                            // Ready. Until then bonesWorldSpace keeps whatever it last held.
                            // Within this block gameState is already Run, MiniGame or Camerazoom,
                            // so this avatar work happens for Run and Camerazoom.
                            if (Engine.avatarRenderer.State == AvatarRendererState.Ready)
                                BonesToWorldSpace(Engine.avatarRenderer, GameTemplateUpdated.SceneEnv.currentBoneTransforms, GameTemplateUpdated.SceneEnv.bonesWorldSpace);
                        }


                        // Draw the static prop without saving any results.
                        if (player.fpsCamOn == false)
                        {
                            // The avatar prop is drawn only when the first-person camera is off,
                            // so it does not fill the view in first-person mode.
                            DrawProp(GameTemplateUpdated.SceneEnv.avatarProp, 49, Vector3.Zero, Vector3.Zero);
                        }

                    }
                    #endregion Black Box Rendering


                    // The frames close in the reverse order of opening: interface first, then
                    // state. This mirrors the Begin calls above.
                    sceneInterface.EndFrameRendering();
                    // After this line the scene state's frame is over. Any 3D work meant to use
                    // this frame's scene setup must come before it.
                    sceneState.EndFrameRendering();
                    // Particles are drawn after both frame brackets have closed, so they are
                    // rendered outside the scene's own frame handling. This happens only on frames
                    // that drew the 3D scene.
                    GameTemplateUpdated.SceneEnv.DrawParticleSystem();
                }
                #endregion --> END

                #region  2D Rendering -->Timer,Player Info, Menu etc...

                #region Game Play Stuff -->HUD Rendering, Health, Amunitions etc.
                // Every 2D element below goes into this one Deferred batch and is flushed at End
                // further down. In Deferred mode sprites are drawn in call order and the
                // layerDepth arguments have no effect, so later calls in this method appear over
                // earlier ones.
                Engine.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                // The HUD appears only in Run and only when the level manager is not at its main
                // menu. MiniGame and Camerazoom frames therefore render the 3D scene without this
                // HUD.
                if (gameState == GamePlayState.Run && levelManager.levelManagerState != LevelManagerState.MainMenu)
                {
                    //For HUD
                    Engine.SpriteBatch.Draw(HUD_Time_backgroundTex,
                        new Vector2(Engine.SafeArea.Left, Engine.SafeArea.Bottom - 50), rectangle, Color.White, 0.0f,
                        Vector2.Zero, 1.1f, SpriteEffects.None, 1.0f);

                    //For money and level
                    Engine.SpriteBatch.Draw(HUD_Time_backgroundTex,
                        new Vector2(Engine.SafeArea.Right - 150, Engine.SafeArea.Bottom - 50), rectangle, Color.White, 0.0f,
                        Vector2.Zero, 1.1f, SpriteEffects.None, 1.0f);
                    // Both HUD panels are anchored to the safe area rather than the viewport. For
                    // example, with a safe-area bottom of 700 the panels sit at y 650 and the
                    // money and level text at y 670.
                    Engine.SpriteBatch.DrawString(menuFont, "$" + GameTemplateUpdated.Player.MoneyLeft,
                        new Vector2(Engine.SafeArea.Left + 40, Engine.SafeArea.Bottom - 30), Color.Black);
                    Engine.SpriteBatch.DrawString(menuFont, "R : " + GameTemplateUpdated.SceneEnv.currentLevel,
                        new Vector2(Engine.SafeArea.Right - 120, Engine.SafeArea.Bottom - 30), Color.Black);

                    //For Weapons
                    Engine.SpriteBatch.Draw(player.currentGun.currentGunTex, new Vector2(Engine.SafeArea.Left, Engine.SafeArea.Bottom - 90),
                        null, Color.White, 0.0f, Vector2.Zero, 0.75f, SpriteEffects.None, 1.0f);

                    // This is an exact, case-sensitive string match. A gun named "Pistol" shows
                    // unlimited ammo. Any other name shows its totalbullets count, drawn 10 pixels
                    // further right.
                    if (player.currentGun.Name == "Pistol")
                    {
                        Engine.SpriteBatch.DrawString(menuFont, ": Inf",
                            new Vector2(Engine.SafeArea.Left + 110, Engine.SafeArea.Bottom - 90), Color.White);
                    }
                    else
                    {
                        Engine.SpriteBatch.DrawString(menuFont, ": " + player.currentGun.totalbullets,
                            new Vector2(Engine.SafeArea.Left + 120, Engine.SafeArea.Bottom - 90), Color.White);
                    }
                    // While the first grenade box is alive, the icon blinks. GrenadeOffOn flips on
                    // every frame, and the icon is drawn only on frames where it was true. Trace:
                    // true → draw the icon and set false, next frame → count only and set true,
                    // and so on. The count itself is drawn on every frame.
                    if (GameTemplateUpdated.SceneEnv.FirstGrenadeBox.IsAlive)
                    {
                        if (GameTemplateUpdated.SceneEnv.GrenadeOffOn == true)
                        {
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.SceneEnv.GrenadeTex, grenadeBoxDrawRectangle, Color.White);
                            Engine.SpriteBatch.DrawString(menuFont, ":" + GameTemplateUpdated.SceneEnv.NoGrenadesLeft.ToString(), grenadesDrawVec, Color.White);
                            GameTemplateUpdated.SceneEnv.GrenadeOffOn = false;
                        }
                        else
                        {
                            Engine.SpriteBatch.DrawString(menuFont, ":" + GameTemplateUpdated.SceneEnv.NoGrenadesLeft.ToString(), grenadesDrawVec, Color.White);
                            GameTemplateUpdated.SceneEnv.GrenadeOffOn = true;
                        }
                    }
                    else
                    {
                        // Once the grenade box is no longer alive, the icon and count are both
                        // drawn steadily with no blinking.
                        Engine.SpriteBatch.Draw(GameTemplateUpdated.SceneEnv.GrenadeTex, grenadeBoxDrawRectangle, Color.White);
                        Engine.SpriteBatch.DrawString(menuFont, ":" + GameTemplateUpdated.SceneEnv.NoGrenadesLeft.ToString(), grenadesDrawVec, Color.White);
                    }
                    //Health Box

                    if(GameTemplateUpdated.SceneEnv.HealthBoxOn && ! GameTemplateUpdated.SceneEnv.HealthBoxDrawOn)
                    {
                        // While HealthBoxOn is set, HealthBoxDrawOn alternates each frame, so the
                        // health box is drawn on every other frame. Trace: false → draw and set
                        // true, next frame the condition fails → set false, next frame draw again.
                        Engine.SpriteBatch.Draw(GameTemplateUpdated.SceneEnv.FirstHealthBox.healthboxTexture, healthBoxDrawRectangle, Color.White);
                        GameTemplateUpdated.SceneEnv.HealthBoxDrawOn = true;
                    }
                    else
                    {
                        // This branch also runs whenever HealthBoxOn is off. That keeps
                        // HealthBoxDrawOn false, so the next time the box turns on it is drawn on
                        // its first frame.
                        GameTemplateUpdated.SceneEnv.HealthBoxDrawOn = false;
                    }

                    // Draw Show Score
                    if (GameTemplateUpdated.SceneEnv.showScore == true)
                    {
                        // The score pop animates once per drawn frame. showScoreScale grows by 0.1
                        // until it passes 1.0, then shrinks by 0.05 until it reaches 0.5 or less,
                        // and then showScore turns off. Starting from 0.5, that is roughly six
                        // growing frames up to about 1.1 and then about a dozen shrinking frames.
                        // The scale is left near 0.5 for the next pop.
                        if (!GameTemplateUpdated.SceneEnv.showScoreUp)
                        {
                            GameTemplateUpdated.SceneEnv.showScoreScale = GameTemplateUpdated.SceneEnv.showScoreScale + 0.1f;
                            if (GameTemplateUpdated.SceneEnv.showScoreScale > 1.0f)
                            {
                                GameTemplateUpdated.SceneEnv.showScoreUp = true;
                            }
                        }
                        else
                        {
                            GameTemplateUpdated.SceneEnv.showScoreScale = GameTemplateUpdated.SceneEnv.showScoreScale - 0.05f;
                            if (GameTemplateUpdated.SceneEnv.showScoreScale <= 0.5f)
                            {
                                GameTemplateUpdated.SceneEnv.showScoreUp = false;
                                GameTemplateUpdated.SceneEnv.showScore = false;
                            }
                        }
                        // The text is anchored at the safe-area centre, 100 pixels up, with a zero
                        // origin. As the scale changes, the text grows right and down from that
                        // point rather than around its middle.
                        Engine.SpriteBatch.DrawString(menuFont, "+" + GameTemplateUpdated.SceneEnv.scoreString, new Vector2(Engine.SafeArea.Center.X, Engine.SafeArea.Center.Y - 100),
                            Color.DarkBlue, 0.0f, Vector2.Zero, GameTemplateUpdated.SceneEnv.showScoreScale, SpriteEffects.None, 1.0f);
                    }


                    //Tasks
                    if (GameTemplateUpdated.SceneEnv.gameTheme == GameTemplateUpdated.GameTheme.Adventure)
                    {
                        // The task panel is shown only for the Adventure theme. Other themes get
                        // no task icon.
                        Engine.SpriteBatch.Draw(GameTemplateUpdated.SceneEnv.TasksTex, taskBoxDrawRectangle, Color.White);
                    }
                    // For Zoom
                    if (GameTemplateUpdated.SceneEnv.player.fpsCamOn)
                    {
                        // The zoom icon switches texture to reflect whether the first-person
                        // camera is on.
                        Engine.SpriteBatch.Draw(GameTemplateUpdated.SceneEnv.ZoomTex1, zoomBoxDrawRectangle, Color.White);
                    }
                    else
                    {
                        Engine.SpriteBatch.Draw(GameTemplateUpdated.SceneEnv.ZoomTex2, zoomBoxDrawRectangle, Color.White);
                    }

                    // This shows the aliens shot against the target count, which is the same pair
                    // the objective screen compares to colour the "Eliminate Aliens" line.
                    Engine.SpriteBatch.DrawString(menuFont, GameTemplateUpdated.SceneEnv.NoofAliensShot + " / " + GameTemplateUpdated.SceneEnv.totalAlientobeShot,
                                    new Vector2(Engine.SafeArea.Right - 110, Engine.SafeArea.Bottom - 90), Color.White);


                    //For Stealth Messages
                    if (GameTemplateUpdated.SceneEnv.UFOsInStealthMode && GameTemplateUpdated.SceneEnv.IsUFOburned == false)
                    {
                        // The counter advances once per drawn frame while the UFOs are in stealth
                        // and not burned. It drives a 20-frame blink cycle: the message shows for
                        // frames 1–9, is hidden for frames 10–19, and the counter resets at 20.
                        counterStealth++;

                        // This test uses the blink flag set on the previous frame, because the
                        // flag is updated only after the draw. Each visible or hidden phase
                        // therefore lags the counter by one frame.
                        if (stealthBlink == false)
                        {
                            Engine.SpriteBatch.DrawString(menuFont, "UFOs in Stealth Mode",
                                        GameTemplateUpdated.SceneEnv.stealthMessageVector, Color.White);
                        }

                        if (counterStealth > 0 && counterStealth < 10)
                        {
                            stealthBlink = false;
                        }
                        else if (counterStealth >= 10 && counterStealth < 20)
                        {
                            stealthBlink = true;
                        }
                        else if (counterStealth >= 20)
                        {
                            // The counter resets at 20 and the flag clears, so the next frame
                            // starts a new visible phase at count 1.
                            stealthBlink = false;
                            counterStealth = 0;
                        }
                    }
                    else
                    {
                        // Leaving stealth, or burning the UFOs, resets both values. When stealth
                        // next begins, the message starts in its visible phase.
                        stealthBlink = false;
                        counterStealth = 0;
                    }

                    // Health and the frame counter are the last HUD calls, so in this Deferred
                    // batch they are drawn over the HUD sprites above.
                    player.DrawHealth();
                    fps.Draw();
                }
                #endregion GamePlay
                #region Black Box Transition Left To Right
                //For Starting Black Box Transition Left To Right
                if (gameState == GamePlayState.StartTransition && isDrawTrasitionTexture == true)
                {
                    // The start transition overlay is drawn only while isDrawTrasitionTexture is
                    // set. It uses the shared rectangle as the source region and tints it with
                    // bgcolor at the screen origin.
                    Engine.SpriteBatch.Draw(transitionTexture, Vector2.Zero, rectangle, bgcolor,
                                             0, Vector2.Zero, 1.0f, SpriteEffects.None, 1);
                    Engine.SpriteBatch.DrawString(menuFont, "",
                                             Vector2.Zero, Color.Black);
                }

                #endregion BlackBoxTransition

                #region Black Box Transition Right To Left
                //For Ending Black Box Transition Right To Left
                if (gameState == GamePlayState.EndTransition && isDrawTrasitionTexture == true)
                {
                    // The end transition is the same draw as the start transition, but with
                    // transitionTexture1, and it is gated by the same isDrawTrasitionTexture flag.
                    Engine.SpriteBatch.Draw(transitionTexture1, Vector2.Zero, rectangle, bgcolor,
                                                        0, Vector2.Zero, 1.0f, SpriteEffects.None, 1);
                    Engine.SpriteBatch.DrawString(menuFont, "",
                                    Vector2.Zero, Color.Black);
                }
                #endregion BlackBoxTranstion

                #region Intro Screen
                //For Intro Screen
                if (gameState == GamePlayState.IntroScreen)
                {
                    // The background is drawn at a fixed 1280x720, while the button below is
                    // placed from the live viewport size. With a 1280x720 viewport, the A icon
                    // lands at (640, 595) at 40x40 and "CONTINUE" at x 695.
                    Engine.SpriteBatch.Draw(introScreenTex, new Rectangle(0, 0, 1280, 720), Color.White);

                    // rect and pos are fields shared by the intro, objective, level-end and shop
                    // screens. Each screen sets every field it uses before drawing, so values left
                    // over from another screen or an earlier frame do not carry in.
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);
                    // The story text is drawn as fixed lines at x 260, stepping 40 pixels down
                    // from y 200. Changing the wording means re-splitting these lines by hand.
                    Engine.SpriteBatch.DrawString(menuFont, "'Aliens in Antarctica?' bewildered", new Vector2(260, 200), Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "Agent Alan Gingerspicy. For sure, he", new Vector2(260, 240), Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "knew they wanted to get rid of him ", new Vector2(260, 280), Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "by assigning this mission. Just when", new Vector2(260, 320), Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "he was about to give up on so called", new Vector2(260, 360), Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, " 'Aliens', there they were...", new Vector2(260, 400), Color.White);

                }
                #endregion Intro Screen

                #region ObjectiveScreen
                if (gameState == GamePlayState.ObjectiveScreen)
                {
                    // The objective screen shows a "Level N  Objectives" title, one button hint,
                    // and one row per objective for the current level. Each row is gold while
                    // pending and green once done.
                    Engine.SpriteBatch.Draw(Objscreen, new Rectangle(0, 0, 1280, 720), Color.White);

                    Engine.SpriteBatch.DrawString(menuFont, "Level" + GameTemplateUpdated.SceneEnv.currentLevel + "  Objectives  ", new Vector2(380, 200), Color.Gold);
                    // The wording is always CONTINUE. Only the button icon changes: A normally,
                    // and Y when isPausedForObjectives is set.
                    if (isPausedForObjectives == false)
                    {
                        rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                        rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                        rect.Width = 40;
                        rect.Height = 40;
                        Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                        pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                        pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                        Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);
                    }
                    else
                    {
                        rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                        rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                        rect.Width = 40;
                        rect.Height = 40;
                        Engine.SpriteBatch.Draw(buttonTexture_Y, rect, Color.White);

                        pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                        pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                        Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);
                    }
                    // Each level from 1 to 12 lists its own objectives in rows starting at y 250
                    // and stepping 30. Any other currentLevel value matches no case and draws only
                    // the title and button. Several levels read the same completion flags, for
                    // example MiniBaseDestroyed and CCM1_Killed.
                    switch (GameTemplateUpdated.SceneEnv.currentLevel)
                    {
                        // "Eliminate Aliens" turns green as soon as NoofAliensShot reaches
                        // totalAlientobeShot. For example, 12 of 12 is green, while 11 of 12 stays
                        // gold.
                        case 1: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Green);
                            }
                            break;
                        case 2: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Green);
                            }
                            // From level 2 onward a UFO objective is added, tracked by
                            // IsUFOburned, which also stops the HUD stealth message once set.
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            break;
                        case 3: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            // Level 3 adds the scientist rescue tracked by Scientist1_Rescued, and
                            // the robot line in the singular. Both read flags that other levels
                            // reuse.
                            if (!GameTemplateUpdated.SceneEnv.Scientist1_Rescued)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 340), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robot", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robot", new Vector2(380, 370), Color.Green);
                            }
                            break;
                        case 4: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Green);
                            }
                            break;
                        case 5: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 280), Color.Green);
                            }
                            // Level 5 introduces the body scanner objective, tracked by
                            // AMEcollected. Levels 8, 10 and 12 reuse the same flag.
                            if (!GameTemplateUpdated.SceneEnv.AMEcollected)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 340), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Green);
                            }
                            break;
                        case 6:
                            // From level 6 on, several levels put the base objective first at y
                            // 250 and move "Eliminate Aliens" to y 280. Only the row order
                            // changes; the completion tests stay the same.
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Green);
                            }
                            if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Green);
                            }
                            break;
                        case 7: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 310), Color.Green);
                            }
                            // Levels 7 and 11 track the rescue with Scientist2_Rescued. Levels 3
                            // and 9 use Scientist1_Rescued instead.
                            if (!GameTemplateUpdated.SceneEnv.Scientist2_Rescued)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 340), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Green);
                            }
                            break;
                        case 8: if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 250), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.AMEcollected)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 340), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Green);
                            }
                            break;
                        case 9:
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Green);
                            }
                            if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.Scientist1_Rescued)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 340), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 370), Color.Green);
                            }
                            break;
                        case 10:
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Green);
                            }
                            if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Green);
                            }

                            if (!GameTemplateUpdated.SceneEnv.AMEcollected)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 370), Color.Green);
                            }
                            break;
                        case 11:
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Green);
                            }
                            if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Green);
                            }

                            if (!GameTemplateUpdated.SceneEnv.Scientist2_Rescued)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Rescue the Scientist", new Vector2(380, 370), Color.Green);
                            }
                            break;

                        case 12:
                            if (!GameTemplateUpdated.SceneEnv.MiniBaseDestroyed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Bomb the Alien Base", new Vector2(380, 250), Color.Green);
                            }
                            if (GameTemplateUpdated.SceneEnv.NoofAliensShot < GameTemplateUpdated.SceneEnv.totalAlientobeShot)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Eliminate Aliens", new Vector2(380, 280), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.IsUFOburned)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Destroy the UFOs", new Vector2(380, 310), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.CCM1_Killed)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Terminate the Robots", new Vector2(380, 340), Color.Green);
                            }
                            if (!GameTemplateUpdated.SceneEnv.AMEcollected)
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 370), Color.Gold);
                            }
                            else
                            {
                                Engine.SpriteBatch.DrawString(menuFont, "Collect Body Scanner", new Vector2(380, 370), Color.Green);
                            }

                            break;
                    }

                }
                #endregion Objective Screen

                #region Mini Game
                //For Mini Game
                if (gameState == GamePlayState.MiniGame)
                {
                    //Sprite Batch.begin and end outside this if statement

                    Engine.SpriteBatch.Draw(MinigameScreenTex, new Rectangle(0, 0, 1280, 720), Color.White);
                    // blinkEnabled flips on every frame, so the 20x20 marker alternates yellow and
                    // red each frame at CharacterblinkPos. The full-screen minigame image behind
                    // it is drawn first, so the marker appears on top.
                    if (blinkEnabled == false)
                    {
                        blinkEnabled = true;
                        Engine.SpriteBatch.Draw(CharacterblinkTex, CharacterblinkPos,
                        new Rectangle(0, 0, 20, 20), Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                    }

                    else
                    {
                        blinkEnabled = false;
                        Engine.SpriteBatch.Draw(CharacterblinkTex, CharacterblinkPos,
                        new Rectangle(0, 0, 20, 20), Color.Red, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                    }
                }

                #endregion

                #region LevelEnd Screen
                //For Level End Screen
                if (gameState == GamePlayState.LevelEndScreen)
                {
                    // The level-end screen shows two prompts. With a 1280-wide viewport, the A
                    // icon sits at x 640 with "CONTINUE" at 695, and the X icon sits at 915 with
                    // "SHOP" at 970, all on the row 125 pixels above the bottom.
                    Engine.SpriteBatch.Draw(Levelendscreen, new Rectangle(0, 0, 1280, 720), Color.White);

                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "CONTINUE", pos, Color.White);

                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2 + 275;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_X, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 330;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "SHOP", pos, Color.White);

                    // The headline's x position is picked by exact text match: 340 for the first
                    // known message, 420 for the second, and 330 for any other text.
                    if (levelEndScreenText == "Ready for more?")
                    {
                        Engine.SpriteBatch.DrawString(bigFont, levelEndScreenText, new Vector2(340, 300), Color.White);
                    }
                    else if (levelEndScreenText == "Try Again?")
                    {
                        Engine.SpriteBatch.DrawString(bigFont, levelEndScreenText, new Vector2(420, 300), Color.White);
                    }
                    else
                    {
                        Engine.SpriteBatch.DrawString(bigFont, levelEndScreenText, new Vector2(330, 300), Color.White);
                    }
                }
                #endregion Level End Screen

                #region Flash Screen
                // For Flash Screen
                if (gameState == GamePlayState.FlashScreen)
                {
                    // The video frame is drawn only while the player reports Playing. In any other
                    // media state this screen adds nothing to the batch for the frame.
                    if (videoPlayer.State == MediaState.Playing)
                    {
                        Engine.SpriteBatch.Draw(videoPlayer.GetTexture(), rectangle, Color.White);
                    }
                }
                #endregion FlashScreen

                #region ThreadFlag--Drawing Stuff
                //State When a thread is called and the execution of a seperate task is going on
                if (threadFlag)
                {
                    // The loading overlay is drawn whenever threadFlag is set, whatever the
                    // gameState. It is added after the screens above, so it covers them. The menu
                    // below is skipped while the flag is set.
                    Engine.SpriteBatch.Draw(backGroundTexture, rectangle, Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, threadMessage, loadingTextPos, Color.White);
                    // The spinner pivots about the (128,128) origin offset at 0.3 scale, with an
                    // angle of RotationAngle × 0.01 radians.
                    Engine.SpriteBatch.Draw(loadingTex, new Vector2(725.0f, 340.0f), null, Color.WhiteSmoke, RotationAngle * 0.01f, new Vector2(128, 128), 0.3f, SpriteEffects.None, 0.0f);
                    // The angle grows by 5 per drawn frame, which is 0.05 radians per frame. At 60
                    // frames per second that is 3 radians per second, about half a turn.
                    RotationAngle += 5.0f;
                }
                #endregion ThreadFlag

                #region Menu
                // For Menu
                if (threadFlag == false && (gameState == GamePlayState.Menu || gameState == GamePlayState.Run ||
                    gameState == GamePlayState.StartScreen) && levelManager.levelManagerState == LevelManagerState.MainMenu)
                {
                    // The menu system draws only when no background task is running, the state is
                    // Menu, Run or StartScreen, and the level manager is at its main menu.
                    levelManager.MenuSystem.Draw();
                }
                if (LevelManager.confirmExit == true) {
                    // The exit confirmation is driven by a static flag on LevelManager and is
                    // drawn independently of gameState. It therefore appears over whatever screen
                    // was drawn above it.
                    levelManager.Draw();
                }
                if (Guide.IsTrialMode && levelManager.MenuSystem.ActiveScreen == levelManager.MenuSystem.MenuScreens[0] &&
                    gameState == GamePlayState.Menu && levelManager.MenuSystem.ActiveScreen.windowState == WindowState.Active)
                {
                    // This message appears only in trial mode, while the first menu screen is the
                    // active, fully active window, and only in the Menu state.
                    Engine.SpriteBatch.DrawString(menuFont, trailModeMsg, new Vector2(200, 560), Color.YellowGreen);
                }

                #endregion Menu

                #region Shopping Screen
                //For ShoppingScreen
                if (gameState == GamePlayState.Shoppingscreen)
                {
                    // The plain background is drawn first and the shop art over it, both at a
                    // fixed 1280x720.
                    Engine.SpriteBatch.Draw(backGroundTexture, new Rectangle(0, 0, 1280, 720), Color.White);

                    Engine.SpriteBatch.Draw(shopBackGround, new Rectangle(0, 0, 1280, 720), Color.White);
                    Engine.SpriteBatch.DrawString(menuFont, "Money Left: $ " + GameTemplateUpdated.Player.MoneyLeft, new Vector2(200, 50), Color.White);

                    // The DONE prompt uses the X icon at viewport centre + 245 and the label at +
                    // 300. For example, with a 1280-wide viewport they land at x 885 and 940.
                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2 + 245;
                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    rect.Width = 40;
                    rect.Height = 40;
                    Engine.SpriteBatch.Draw(buttonTexture_X, rect, Color.White);

                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 300;
                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                    Engine.SpriteBatch.DrawString(menuFont, "DONE", pos, Color.White);

                    //For drawing prices of the items

                    int i;
                    // The first pass draws every unselected item: its tab darkened at tabPos and
                    // its arm tab at the item's own pos. The selected item is skipped here, so its
                    // tab can be drawn by the second pass over the unselected ones.
                    for (i = 0; i < GameTemplateUpdated.Player.lstMachineItem.Count; i++)
                    {
                        if (GameTemplateUpdated.Player.lstMachineItem[i].isSelected == false)
                        {
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].tabTexture, tabPos, null, Color.DarkGray);
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].armtab, GameTemplateUpdated.Player.lstMachineItem[i].pos, null, Color.White);
                        }
                        else
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].armtab, GameTemplateUpdated.Player.lstMachineItem[i].pos, null, Color.White);
                    }
                    // The second pass draws the selected item's tab at full colour, its arm tab at
                    // the running armtab position, and its large texture at (250, 300). Because
                    // armtab advances 160 on each iteration, item i is drawn at x 222 + 160·i; for
                    // example, item 2 lands at x 542.
                    for (i = 0; i < GameTemplateUpdated.Player.lstMachineItem.Count; i++)
                    {
                        if (GameTemplateUpdated.Player.lstMachineItem[i].isSelected == true)
                        {
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].tabTexture, tabPos, null, Color.White);
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].armtab, armtab, null, Color.White);
                            Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].texture, new Vector2(250, 300), null, Color.White);
                            // For an item not yet bought, the panel shows its name, description,
                            // gun price and a BUY prompt on the A button.
                            if (GameTemplateUpdated.Player.lstMachineItem[i].IsBought == false)
                            {
                                rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                                rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                rect.Width = 40;
                                rect.Height = 40;
                                Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);

                                pricePos.X = 700;
                                pricePos.Y = 450;

                                Engine.SpriteBatch.DrawString(menuFont, GameTemplateUpdated.Player.lstMachineItem[i].WeaponName.ToString(), new Vector2(700, 275), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, GameTemplateUpdated.Player.lstMachineItem[i].Info.ToString(), new Vector2(700, 300), Color.White);
                                Engine.SpriteBatch.DrawString(menuFont, "$: " + GameTemplateUpdated.Player.lstMachineItem[i].GunPrice, pricePos, Color.White);

                                pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                                pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                Engine.SpriteBatch.DrawString(menuFont, "BUY", pos, Color.White);
                            }
                            else
                            {
                                // For a bought item, the ammo texture is shown at half scale. Its
                                // price text is drawn at (800, 450), to the right of the gun price
                                // position used for unbought items.
                                pricePos.X = 800;
                                pricePos.Y = 450;

                                Engine.SpriteBatch.Draw(GameTemplateUpdated.Player.lstMachineItem[i].ammunoTex, new Vector2(700, 400), null, Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

                                // An ammo price above zero offers BUY AMMO and shows the remaining
                                // bullets from lstWeapon at the same index i. lstWeapon must
                                // therefore hold at least as many entries as lstMachineItem, in
                                // matching order.
                                if (GameTemplateUpdated.Player.lstMachineItem[i].AmmunoPrice > 0)
                                {
                                    rect.X = Engine.GraphicsDevice.Viewport.Width / 2;
                                    rect.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                    rect.Width = 40;
                                    rect.Height = 40;
                                    Engine.SpriteBatch.Draw(buttonTexture_A, rect, Color.White);
                                    Engine.SpriteBatch.DrawString(menuFont, "$: " + GameTemplateUpdated.Player.lstMachineItem[i].AmmunoPrice, pricePos, Color.White);

                                    pricePos.X = 700;
                                    pricePos.Y = 350;
                                    Engine.SpriteBatch.DrawString(menuFont, GameTemplateUpdated.Player.lstMachineItem[i].WeaponName.ToString(), new Vector2(700, 275), Color.White);
                                    Engine.SpriteBatch.DrawString(menuFont, "Ammuno Left: " + GameTemplateUpdated.Player.lstWeapon[i].totalbullets, pricePos, Color.White);

                                    pos.X = Engine.GraphicsDevice.Viewport.Width / 2 + 55;
                                    pos.Y = Engine.GraphicsDevice.Viewport.Height - 125;
                                    Engine.SpriteBatch.DrawString(menuFont, "BUY AMMO", pos, Color.White);
                                }
                                else
                                {
                                    // An ammo price of zero or less means unlimited ammo. No buy
                                    // prompt is drawn, only "Ammuno Left: Inf".
                                    pricePos.X = 700;
                                    pricePos.Y = 350;
                                    Engine.SpriteBatch.DrawString(menuFont, "Ammuno Left: Inf", pricePos, Color.White);
                                }
                            }
                        }

                        tabPos.X += (160 * 0.0f);
                        armtab.X += (160 * 1.0f);
                    }
                    // tabPos and armtab are reset after the loop so each frame's layout starts
                    // from the same base. Without this, armtab would keep drifting right by 160
                    // per item every frame.
                    tabPos.X = 0;
                    tabPos.Y = 0;

                    armtab.X = 222;
                    armtab.Y = 182;
                }

                #endregion  Shopping Screen
                // This flushes every sprite queued since Begin, in call order. Any 2D draw added
                // after this line needs its own Begin/End pair.
                Engine.SpriteBatch.End();
                #endregion GamePlay Stuff
                // SpriteBatch leaves its own device states set after End, so additive blending and
                // no depth test are set explicitly here. Whatever base.Draw renders next inherits
                // these states.
                this.GraphicsDevice.BlendState = BlendState.Additive;
                this.GraphicsDevice.DepthStencilState = DepthStencilState.None;
                // Drawable components run last, after both the 3D scene and the whole 2D batch, so
                // their output lands over both.
                base.Draw(gameTime);
        }

    }
}
