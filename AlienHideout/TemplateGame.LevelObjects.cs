/*
 * Sets up and tears down each level's objects, fades gamepad vibration, moves and animates the
 * player avatar, and draws props either attached to avatar bones or free in the world. All of the
 * level state is shared through SceneEnv. The creation methods switch on a capped number of pooled
 * UFOs and crop machines for the current level and store that count in totalUFOsGenerated or
 * totalCCMSGenerated. LevelBeforeReset hides those objects again, clears the counters and records
 * the score and grenade count. UpdateAvatarMovement turns left-stick input into a facing and a
 * walk step in the world matrix; UpdateAvatar then advances the animation and rebuilds world from
 * the player's rotation and position. The DrawProp overloads place a model by multiplying its
 * local matrix by an entry of SceneEnv.bonesWorldSpace, the kind of world-space bone list
 * BonesToWorldSpace produces.
 */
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
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using YEngine;


namespace AlienHideout
{
    using GameTemplateUpdated;

    /// <summary>
    /// Main Game Class
    /// </summary>
    public partial class TemplateGame : Game
    {
        #region code for Controller Vibration
        /// <summary>
        /// Each call lowers a positive motor value by 0.1 and sends both values to the pad, so a
        /// motor set to 1.0 fades over about ten calls. When a value is at or below zero but not
        /// exactly zero, zero is sent for that motor. The field itself is left as it is, so that
        /// branch runs again on each later call. The right-motor update sends the left value
        /// already lowered above.
        /// </summary>
        private void UpdateVibration()
        {
            if (Engine.GamePadDevice.leftMotor > 0)
            {
                Engine.GamePadDevice.leftMotor -= 0.1f;
                Engine.GamePadDevice.SetVibration(Engine.GamePadDevice.leftMotor, Engine.GamePadDevice.rightMotor);
            }
            else if (Engine.GamePadDevice.leftMotor != 0)
                Engine.GamePadDevice.SetVibration(0.0f, Engine.GamePadDevice.rightMotor);

            if (Engine.GamePadDevice.rightMotor > 0)
            {
                Engine.GamePadDevice.rightMotor -= 0.1f;
                Engine.GamePadDevice.SetVibration(Engine.GamePadDevice.leftMotor, Engine.GamePadDevice.rightMotor);
            }
            else if (Engine.GamePadDevice.rightMotor != 0)
                Engine.GamePadDevice.SetVibration(Engine.GamePadDevice.leftMotor, 0.0f);
        }
        #endregion

        #region Creational methods
        /// <summary>
        /// method to create ufo for Adventure mode
        /// </summary>
        private void CreateUFOsForAdventure()
        {
            int i;

            // Activates at most three UFOs from the front of SceneEnv.lstufo, whatever the level
            // table asks for. For example, a level value of 5 activates slots 0 to 2, and a value
            // of 2 activates slots 0 and 1. lstufo must hold at least that many entries.
            if (SceneEnv.levelUFOsMax[SceneEnv.currentLevel] > 3)
            {
                for (i = 0; i < 3; i++)
                {
                    // Each activated UFO is put back into a live, attacking, visible state that
                    // can enter stealth. This undoes the dead and unborn flags that
                    // LevelBeforeReset sets.
                    SceneEnv.lstufo[i].IsAttack = true;

                    SceneEnv.lstufo[i].IsBorn = true;

                    SceneEnv.lstufo[i].CanDoStealth = true;

                    SceneEnv.lstufo[i].IsInStealth = false;

                    SceneEnv.lstufo[i].IsDead = false;

                    SceneEnv.lstufo[i].IsCounted = false;

                    SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                    
                }
            }
            else
            {
                for (i = 0; i < SceneEnv.levelUFOsMax[SceneEnv.currentLevel]; i++)
                {
                    SceneEnv.lstufo[i].IsAttack = true;

                    SceneEnv.lstufo[i].IsBorn = true;

                    SceneEnv.lstufo[i].CanDoStealth = true;

                    SceneEnv.lstufo[i].IsInStealth = false;

                    SceneEnv.lstufo[i].IsDead = false;

                    SceneEnv.lstufo[i].IsCounted = false;

                    SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                }
            }            

            // The threshold here is >= 3 while the loop test above is > 3, but both paths give the
            // same count. For a value of 3 the loop runs three times and this stores 3. A zero or
            // negative value activates nothing and is stored unchanged.
            if (SceneEnv.levelUFOsMax[SceneEnv.currentLevel] >= 3)
            {
                SceneEnv.totalUFOsGenerated = 3;
            }
            else
            {
                SceneEnv.totalUFOsGenerated = SceneEnv.levelUFOsMax[SceneEnv.currentLevel];
            }
        }

        /// <summary>
        /// method to create ufo for WipeOut mode
        /// </summary>
        private void CreateUFOsForWipeOut()
        {
            // Same activation as the Adventure version, but the cap is read from the WipeOut table
            // levelUFOsMaxForWO instead of levelUFOsMax.
            int i;

            //check for the max UFOs we should call for Max 
            if (SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel] > 3)
            {
                for (i = 0; i < 3; i++)
                {
                    SceneEnv.lstufo[i].IsAttack = true;

                    SceneEnv.lstufo[i].IsBorn = true;

                    SceneEnv.lstufo[i].CanDoStealth = true;

                    SceneEnv.lstufo[i].IsInStealth = false;

                    SceneEnv.lstufo[i].IsDead = false;

                    SceneEnv.lstufo[i].IsCounted = false;

                    SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                }
            }
            else
            {
                for (i = 0; i < SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel]; i++)
                {
                    SceneEnv.lstufo[i].IsAttack = true;

                    SceneEnv.lstufo[i].IsBorn = true;

                    SceneEnv.lstufo[i].CanDoStealth = true;

                    SceneEnv.lstufo[i].IsInStealth = false;

                    SceneEnv.lstufo[i].IsDead = false;

                    SceneEnv.lstufo[i].IsCounted = false;

                    SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
                }
            }

            if (SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel] >= 3)
            {
                SceneEnv.totalUFOsGenerated = 3;
            }
            else
            {
                SceneEnv.totalUFOsGenerated = SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel];
            }
        }

        /// <summary>
        /// method to create the CCM for Adventure Mode
        /// </summary>
        private void CreateCCMsForAdventure()
        {
            int i;
            // The count is capped at four crop machines. A table value of 4 takes this branch and
            // runs the loop four times; 5 or more takes the else branch, which also uses four.
            // Either way i never exceeds 3, so the if-chain below covers every slot.
            if (SceneEnv.levelCCMSMax[SceneEnv.currentLevel] < 5)
            {
                SceneEnv.totalCCMSGenerated = SceneEnv.levelCCMSMax[SceneEnv.currentLevel];
                //initialize the CCMs

                for (i = 0; i < SceneEnv.levelCCMSMax[SceneEnv.currentLevel]; i++)
                {
                    // Slot i draws its position from its own candidate array, index i matching
                    // first to fourth. A random index chosen by RandomVarClass.GetRandomInt(0, 3)
                    // picks one of that slot's spots, so the same slot can appear in different
                    // places on each level start.
                    if (i == 0)
                    {
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.firstCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    else if (i == 1)
                    {
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.secondCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    else if (i == 2)
                    {
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.thirdCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }
                    else if (i == 3)
                    {
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.fourthCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    }

                    SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                    // Health, alive and burned state are reset on every activation, so a machine
                    // destroyed in an earlier level comes back whole. UpDateWorld is called after
                    // the new position and these values are written.
                    SceneEnv.lstCropMachines[i].Health = 100;

                    SceneEnv.lstCropMachines[i].IsAlive = true;

                    SceneEnv.lstCropMachines[i].IsBurned = false;

                    SceneEnv.lstCropMachines[i].UpDateWorld();
                }
            }
            else
            {
                // Fixed cap of four when the level asks for five or more, matching the i == 3
                // limit of the if-chain below.
                SceneEnv.totalCCMSGenerated = 4;

                //initialize the CCMs
                for (i = 0; i < 4; i++)
                {
                    if (i == 0)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.firstCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 1)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.secondCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 2)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.thirdCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 3)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.fourthCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];

                    SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                    SceneEnv.lstCropMachines[i].Health = 100;

                    SceneEnv.lstCropMachines[i].IsAlive = true;

                    SceneEnv.lstCropMachines[i].IsBurned = false;

                    SceneEnv.lstCropMachines[i].UpDateWorld();
                }
            }
        }

        /// <summary>
        /// method to create the CCM for WipeOut Mode
        /// </summary>
        private void CreateCCMsForWipeOut()
        {
            int i;
            // WipeOut counterpart of CreateCCMsForAdventure. It reads levelCCMSMaxForWO, uses the
            // same four-machine cap and draws from the same per-slot position arrays.
            if (SceneEnv.levelCCMSMaxForWO[SceneEnv.currentLevel] < 5)
            {
                SceneEnv.totalCCMSGenerated = SceneEnv.levelCCMSMaxForWO[SceneEnv.currentLevel];
                //initialize the CCMs

                for (i = 0; i < SceneEnv.levelCCMSMaxForWO[SceneEnv.currentLevel]; i++)
                {
                    if (i == 0)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.firstCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 1)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.secondCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 2)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.thirdCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 3)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.fourthCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];

                    SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                    SceneEnv.lstCropMachines[i].Health = 100;

                    SceneEnv.lstCropMachines[i].IsAlive = true;

                    SceneEnv.lstCropMachines[i].IsBurned = false;

                    SceneEnv.lstCropMachines[i].UpDateWorld();
                }

            }
            else
            {
                SceneEnv.totalCCMSGenerated = 4;
                //initialize the CCMs

                for (i = 0; i < 4; i++)
                {
                    if (i == 0)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.firstCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 1)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.secondCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 2)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.thirdCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];
                    else if (i == 3)
                        SceneEnv.lstCropMachines[i].body.position =
                            SceneEnv.fourthCropMachineVectors[RandomVarClass.GetRandomInt(0, 3)];

                    SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;

                    SceneEnv.lstCropMachines[i].Health = 100;

                    SceneEnv.lstCropMachines[i].IsAlive = true;

                    SceneEnv.lstCropMachines[i].IsBurned = false;

                    SceneEnv.lstCropMachines[i].UpDateWorld();
                }
            }
        }

 
        /// <summary>
        /// Shows the mini base at a fixed spot, turned 32 degrees about the vertical axis at unit
        /// scale. UpdateWorld is then called so the new body values are applied.
        /// </summary>
        private void CreateMiniBase()
        {
            SceneEnv.minBase.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            SceneEnv.minBase.body.Position = new Vector3(272, 0, -314);
            SceneEnv.minBase.body.EulerRotation = new Vector3(0, MathHelper.ToRadians(32), 0);
            SceneEnv.minBase.body.Scale = new Vector3(1);
            SceneEnv.minBase.UpdateWorld();
        }


        /// <summary>
        /// Shows the first scientist at a fixed ground position with zero yaw. CreateScientist2
        /// does the same for the second scientist at another point.
        /// </summary>
        private void CreateScientist1()
        {
            SceneEnv.scientist1.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            SceneEnv.scientist1.body.Position = new Vector3(-115, 0, 93);
            SceneEnv.scientist1.body.EulerRotation = new Vector3(0, MathHelper.ToRadians(0), 0);
            SceneEnv.scientist1.UpdateWorld();
        }

        private void CreateScientist2()
        {
            SceneEnv.scientist2.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            SceneEnv.scientist2.body.Position = new Vector3(173, 0, -275);
            SceneEnv.scientist2.body.EulerRotation = new Vector3(0, MathHelper.ToRadians(0), 0);
            SceneEnv.scientist2.UpdateWorld();
        }

        /// <summary>
        /// CreateAME1 and CreateAME2 both show the single SceneEnv.medicalEquipment object at the
        /// same point, (-104, 0, 284). Calling either one gives the same result.
        /// </summary>
        private void CreateAME1()
        {
            SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            SceneEnv.medicalEquipment.body.Position = new Vector3(-104, 0, 284);            
            SceneEnv.medicalEquipment.UpdateWorld();
        }

        private void CreateAME2()
        {
            SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            SceneEnv.medicalEquipment.body.Position = new Vector3(-104, 0, 284);
            
            SceneEnv.medicalEquipment.UpdateWorld();
        }

        #endregion

        #region Before level reset
        /// <summary>
        /// Puts the mini base at (-119, 0, -118) with an 18-degree yaw the other way from
        /// CreateMiniBase. It then makes the first levelCCMSMax crop machines visible with full
        /// health and not burned. It does not choose new positions or set IsAlive. lstCropMachines
        /// must hold at least levelCCMSMax entries.
        /// </summary>
        private void AllCommentedCode()
        {
            SceneEnv.minBase.sceneObject.Visibility = ObjectVisibility.RenderedAndCastShadow;
            SceneEnv.minBase.body.Position = new Vector3(-119, 0, -118);
            SceneEnv.minBase.body.EulerRotation = new Vector3(0, MathHelper.ToRadians(-18), 0);
            SceneEnv.minBase.body.Scale = new Vector3(1);
            SceneEnv.minBase.UpdateWorld();

            for (int i = 0; i < SceneEnv.levelCCMSMax[SceneEnv.currentLevel]; i++)
            {
                SceneEnv.lstCropMachines[i].body.AnimationSceneObject.Visibility =
                ObjectVisibility.RenderedAndCastShadow;

                SceneEnv.lstCropMachines[i].Health = 100;

                SceneEnv.lstCropMachines[i].IsBurned = false;

                SceneEnv.lstCropMachines[i].UpDateWorld();
            }
        }

        /// <summary>
        /// Returns the level to an empty state before the creation methods run again. Scientists,
        /// equipment, the base and all UFOs are hidden, and each UFO goes back to its
        /// originalPosition with Ypos 2. UFOs are marked dead and unborn, so they stay out of play
        /// until a Create method activates them.
        /// </summary>
        private void LevelBeforeReset()
        {
            SceneEnv.scientist1.sceneObject.Visibility = ObjectVisibility.None;

            SceneEnv.scientist2.sceneObject.Visibility = ObjectVisibility.None;

            SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;

            SceneEnv.minBase.sceneObject.Visibility = ObjectVisibility.None;

            int i;
            for (i = 0; i < SceneEnv.lstufo.Count; i++)
            {
                SceneEnv.lstufo[i].sceneObject.Visibility = ObjectVisibility.None;

                SceneEnv.lstufo[i].IsUFOBurned = false;

                SceneEnv.lstufo[i].body.Position = SceneEnv.lstufo[i].originalPosition;

                SceneEnv.lstufo[i].Ypos = 2;

                SceneEnv.lstufo[i].IsDead = true;               

                SceneEnv.lstufo[i].IsBorn = false;

                SceneEnv.lstufo[i].CanDoStealth = false;

                SceneEnv.lstufo[i].IsInStealth = false;

                SceneEnv.lstufo[i].IsCounted = false;

                SceneEnv.lstufo[i].isVisible = false;
            }

            // The level-wide UFO and crop-machine counters and the player's UFO counter go back to
            // zero. Kill counts for the new level therefore start from nothing.
            SceneEnv.IsUFOburned = false;

            SceneEnv.levelUFOsdone = false;

            SceneEnv.player.counterForUFOs = 0;

            SceneEnv.totalUFOsGenerated = 0;

            SceneEnv.totalUFOsKilled = 0;

            SceneEnv.UFOsInStealthMode = false;

            // Only the first four crop machines are marked not alive, matching the four-machine
            // cap used when they are created. Their visibility is left as it is here. The list
            // must hold at least four entries.
            for (i = 0; i < 4; i++)
            {
                SceneEnv.lstCropMachines[i].IsAlive = false;
            }

            SceneEnv.totalCCMSGenerated = 0;

            SceneEnv.totalCCMSKilled = 0;

            SceneEnv.IsLevelRestarted = false;

            // Stores the current score and grenade count in the levelRestartBefore fields at the
            // moment of reset.
            SceneEnv.levelRestartBeforeScore = SceneEnv.Score;

            SceneEnv.levelRestartBeforeGrenades = SceneEnv.NoGrenadesLeft;
        }
        #endregion

        #region handle the movement of the player object and animations

        /// <summary>
        /// Movement only happens when the left stick is pushed past a dead zone of 0.2 in length.
        /// The input is normalized, so any push past the dead zone moves at the same speed.
        /// </summary>
        private void UpdateAvatarMovement(GameTime gameTime)
        {
            // Calculate a direction vector from the gamepad's left thumbstick.
            Vector2 input = Engine.GamePadDevice.LeftStickPosition;
            Vector3 direction = world.Forward;
            Vector3 deltaMove = Vector3.Zero;

            if (input.Length() > 0.2f)
            {
                input.Normalize();

                // Stick up is positive Y, but XNA forward is negative Z, so Z takes -input.Y.
                // Rotating by zero radians about Y leaves the direction unchanged.
                direction.X = input.X;
                direction.Y = 0.0f;
                direction.Z = -input.Y;
                direction = Vector3.Transform(direction, Matrix.CreateRotationY(0));
                direction.Normalize();
                // Speed is 0.0009 units per millisecond. At a 16.67 ms frame that is about 0.015
                // units per frame, so the step does not depend on frame rate.
                deltaMove = (direction * ((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.0009f));
                SceneEnv.currentType = AnimationType.GunWalk;

            }
            else if (SceneEnv.currentType == AnimationType.GunWalk)
            {
                // When the stick is released while walking, an idle animation replaces GunWalk. In
                // this case direction stays at the current world.Forward, so the facing is kept
                // and deltaMove is zero.
                PlayRandomIdle();
            }

            // The world basis is rebuilt around the new forward: right is forward crossed with up,
            // and up is right crossed with forward, each normalized, so the three axes stay at
            // right angles. The walk step is then added to the translation.
            world.Forward = direction;
            world.Right = Vector3.Cross(world.Forward, Vector3.Up);
            world.Right = Vector3.Normalize(world.Right);
            world.Up = Vector3.Cross(world.Right, world.Forward);
            world.Up = Vector3.Normalize(world.Up);
            world.Translation += deltaMove;

            
            if (Engine.avatarRenderer != null) Engine.avatarRenderer.World = world;
        }

        //****************** updateAvatar *****************//
        // The avatar variable stays constant for a specific skeleton
        // type (male or female) but the avatar world position changes over time
        private void UpdateAvatar(GameTime gameTime)
        {
            //************ Animation Stuffs *************//
            bool isGun = SceneEnv.currentType == AnimationType.GunWalk
                     || SceneEnv.currentType == AnimationType.GunRun;


            // The animation list is indexed by the AnimationType value cast to int, so its order
            // must match the enum. The avatar is given the current clip before the clip is
            // advanced by the frame's elapsed time.
            if (SceneEnv.avatarObject != null)
                SceneEnv.avatarObject.ApplyAnimation(SceneEnv.animations[(int) SceneEnv.currentType]);
            
            SceneEnv.animations[(int)SceneEnv.currentType].Update(gameTime.ElapsedGameTime, isGun);

            // GunWalk and GunRun are passed true in the Update call above. For any other clip,
            // reaching exactly its Length makes PlayRandomIdle choose the next idle clip.
            if (!isGun)
            {
                if (SceneEnv.animations[(int)SceneEnv.currentType].CurrentPosition ==
                    SceneEnv.animations[(int) SceneEnv.currentType].Length)
                {
                    PlayRandomIdle();
                }
            }

            // world is rebuilt from scratch here, replacing what UpdateAvatarMovement wrote into
            // it. With XNA's row-vector matrices the avatar is rotated about X, then Y, then Z,
            // scaled by 4 and then moved to player.Position.
            world =
                    Matrix.CreateRotationX(player.rotation.X) * Matrix.CreateRotationY(player.rotation.Y)
                    * Matrix.CreateRotationZ(player.rotation.Z)
                    * Matrix.CreateScale(4.0f)
                    * Matrix.CreateTranslation(player.Position);

            if (Engine.avatarRenderer != null)
                Engine.avatarRenderer.View = camera.ViewMatrix;

            // The avatar renderer and the avatar object's own renderer are both given the same
            // world matrix.
            if (Engine.avatarRenderer != null)
            {
                Engine.avatarRenderer.World = world;

                SceneEnv.avatarObject.Renderer.World = world;
            }
        }

        /// <summary>
        /// method to draw the weapons prop based on the bone number that is passed into this method
        /// </summary>
        /// <param name="boneNumber"></param>
        /// <param name="posOffset"></param>
        public void DrawProp(GameObject g, int boneNumber, Vector3 posOffset, Vector3 rotation)
        {
            // Only rotation.Y is used, and it is taken in degrees. The prop's local rotate, scale
            // and offset matrix is multiplied by the bone's world matrix, so posOffset is measured
            // in that bone's space.
            Matrix worldWeapon = Matrix.CreateRotationY(MathHelper.ToRadians(rotation.Y)) * Matrix.CreateScale(g.Scale) * Matrix.CreateTranslation(posOffset);

            foreach (ModelMesh mesh in g.Model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = worldWeapon * SceneEnv.bonesWorldSpace[boneNumber];

                    effect.View = camera.ViewMatrix;
                    effect.Projection = camera.ProjectionMatrix;
                    // Every effect gets the same World in this call. With one effect in total,
                    // prevPropPosition keeps the position from the previous call. With more than
                    // one effect, prev and current end up equal.
                    SceneEnv.prevPropPosition = SceneEnv.currentPropPosition;
                    SceneEnv.currentPropPosition = effect.World.Translation;
                    
                }
                mesh.Draw();
            }
        }

        public void DrawProp(Gun g, int boneNumber, Vector3 posOffset, Vector3 rotation)
        {
            // Unlike the GameObject overload, the angles here are used as radians, all three axes
            // apply (Y, then X, then Z), and default lighting is not switched on. Each mesh effect
            // must be a BasicEffect, or the foreach cast throws.
            Matrix worldWeapon = Matrix.CreateRotationY(rotation.Y) * Matrix.CreateRotationX(rotation.X) * Matrix.CreateRotationZ(rotation.Z) * Matrix.CreateScale(g.body.Scale) * Matrix.CreateTranslation(posOffset);

            foreach (ModelMesh mesh in g.body.Model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = worldWeapon * SceneEnv.bonesWorldSpace[boneNumber];

                    effect.View = camera.ViewMatrix;
                    effect.Projection = camera.ProjectionMatrix;
                    SceneEnv.prevPropPosition = SceneEnv.currentPropPosition;
                    SceneEnv.currentPropPosition = effect.World.Translation;

                }
                mesh.Draw();
            }
        }

        public void DrawPropObject(Gun g, Vector3 posOffset, Vector3 rotation)
        {
            // Draws the gun free in the world rather than on a bone, so posOffset is a world
            // position. The rotations are applied in Z, X, Y order.
            Matrix worldWeapon = Matrix.CreateRotationZ(rotation.Z) * Matrix.CreateRotationX(rotation.X) * Matrix.CreateRotationY(rotation.Y) * Matrix.CreateScale(g.body.Scale) * Matrix.CreateTranslation(posOffset);

            foreach (ModelMesh mesh in g.body.Model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = worldWeapon;

                    effect.View = camera.ViewMatrix;
                    effect.Projection = camera.ProjectionMatrix;
                    SceneEnv.prevPropPosition = SceneEnv.currentPropPosition;
                    SceneEnv.currentPropPosition = effect.World.Translation;

                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Converts an animation pose into world-space bone matrices written into boneToUpdate. It
        /// loops over a fixed 71 bones, the bone count of the XNA avatar skeleton, so every list
        /// must hold at least 71 entries.
        /// </summary>
        public static void BonesToWorldSpace(AvatarRenderer renderer, IList<Matrix> animationPose, List<Matrix> boneToUpdate)
        {
            // Animation plays around the model's origin, so we need to take the
            // model's own rotation and translation into account when we draw it.
            IList<Matrix> bindPose = renderer.BindPose;
            IList<int> parentBones = renderer.ParentBones;

            // Bones are processed in index order, and a child reads boneToUpdate at its parent's
            // index. This needs every parent index to be lower than its child's, so the parent is
            // already updated in this pass. A bone with parent -1 is placed relative to
            // renderer.World.
            for (int i = 0; i < 71; i++)
            {
                // The animation is stored as a difference in each bone from its
                // original position as specified in the bind pose, so first we
                // must take the animation transform for the bone in question:
                // ANIM_TRANSFORM BONE_TRANSFORM
                // and we must "add" the original position to that:
                // BIND_POSE ANIM_TRANSFORM BONE_TRANSFORM
                // Once we've moved the bone into its proper place we can apply
                // the parent bone's transformations to the equation as a whole:
                // PARENT_BONES... BIND_POSE ANIM_TRANSFORM BONE_TRANSFORM ...PARENT_BONES
                Matrix parent = (parentBones[i] != -1) ? boneToUpdate[parentBones[i]] : renderer.World;
                boneToUpdate[i] = Matrix.Multiply(Matrix.Multiply(animationPose[i], bindPose[i]), parent);
            }
        }

        #endregion

        #region Model Drawing
        /// <summary>
        /// method to draw a model
        /// </summary>
        /// <param name="model"></param>
        /// <param name="worldMatrix"></param>
        //this method draws the model at the given world matrix location
        private void DrawModel(Model model, Matrix worldMatrix)
        {
            // CopyAbsoluteBoneTransformsTo gives each bone's transform relative to the model root.
            // Multiplying a mesh's parent-bone transform by worldMatrix places meshes that sit
            // under nested bones correctly.
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // View and projection come from Engine.camera here, while the DrawProp methods
                    // use the camera field.
                    effect.View = Engine.camera.ViewMatrix;
                    effect.Projection = Engine.camera.ProjectionMatrix;
                    effect.World =
                    transforms[mesh.ParentBone.Index] * worldMatrix;
                }
                mesh.Draw();
            }
        }
        #endregion
    }
}
