/*
 * Builds the whole play scene in one pass at load time. It creates the UFO fleet, the base, props,
 * ground and skybox, the pools of aliens and crop machines, and the player's five guns with their
 * bullet pools and shop data. It then adds arrows, grenades, particle systems, zoomed-in gun props
 * and screen textures. Most static objects follow one recipe: load a Model through Engine.Content,
 * wrap it in a GameObject, set bounds, scale and box size, compose its World matrix, hand both to
 * LoadEffect by ref, then hide the result. Animated models go straight to
 * sceneInterface.ObjectManager instead. Results land in SceneEnv, the player instance and the
 * lists reached through Player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using YEngine;
using SgMotion;
using DPSF;
using DPSF.ParticleSystems;
using GameTemplateUpdated;

namespace AlienHideout
{
    public partial class TemplateGame : Game
    {
        /// <summary>
        /// Needs minPos, maxPos, player, sceneInterface and level1 to be set before it runs,
        /// because sections below read them. There is no early exit, and a Content.Load that cannot
        /// find its asset throws, leaving every later section unbuilt. SceneEnv.lstufo,
        /// SceneEnv.lstAliens, SceneEnv.lstCropMachines, lstarrow and the Player lists are only
        /// appended to and never cleared here, so each call adds another full set.
        /// </summary>
        public void LoadAssets()
        {

               #region Loading UFO

                // One UFO Model instance is shared by all three UFOs. One ball Model is shared by
                // all sixty of their bullets (3 UFOs times 20 bullets each), so every GameObject
                // built from them receives the same reference.
                Model modelUFO = Engine.Content.Load<Model>(@"Content/Models/UFO/aa_ufo_v001");
                Model gunModel = Engine.Content.Load<Model>(@"Content/Models/Gun/ball");
                // Each pass moves the spawn point 50 along both X and Z. i = 0 gives (10, 0,
                // -190), i = 1 gives (60, 0, -140) and i = 2 gives (110, 0, -90), so the three
                // UFOs start on a diagonal line.
                for (int i = 0; i < 3; i++)
                {
                    UFO ufo = new UFO();
                    ufo.body = new GameObject(ref modelUFO, new Vector3(10 + (i * 50), 0, -190 + (i * 50)), BoundingBoxTypes.Sphere);

                    // The speed is the random value halved, halved again, then raised by 0.25. For
                    // example, a random value of 0.6 gives 0.6 / 2 = 0.3, then 0.3 * 0.5 = 0.15,
                    // then 0.15 + 0.25 = 0.4.
                    ufo.body.Speed = (RandomVarClass.GetRandomFloat() / 2) * 0.5f + 0.25f;
                    // Every object in this method receives the same minPos and maxPos pair, so all
                    // of them share one set of boundary points.
                    ufo.body.SetBoundaryPoints(minPos, maxPos);
                    ufo.body.Scale = new Vector3(0.5f);
                    ufo.body.BoundingBoxSize = new Vector3(15f, 6f, 15f);
                    // XNA multiplies row vectors on the left, so this World rotates about X, then
                    // Y, then Z, then applies the 0.5 scale, then moves to Position. A Matrix is a
                    // value, so this World does not follow later changes to body. Moving or
                    // turning the UFO needs a fresh World.
                    ufo.World = Matrix.CreateRotationX(ufo.body.EulerRotation.X) * Matrix.CreateRotationY(ufo.body.EulerRotation.Y) * Matrix.CreateRotationZ(ufo.body.EulerRotation.Z) * Matrix.CreateScale(ufo.body.Scale) * Matrix.CreateTranslation(ufo.body.Position);
                    // World and sceneObject go by ref so LoadEffect can write into the UFO's own
                    // fields. sceneObject is dereferenced right after the bullet loop, so this
                    // call has to leave it set.
                    LoadEffect(ufo.body.Model, ref ufo.World, ref ufo.sceneObject);

                    //Create bullet list
                    for (int j = 0; j < 20; j++)
                    {
                        Bullet ufoBullet = new Bullet();
                        ufoBullet.body = new GameObject(ref gunModel, new Vector3(-1000, 0, -1000), BoundingBoxTypes.Sphere);  

                        ufoBullet.body.SetBoundaryPoints(minPos, maxPos);
                        // IsDisposable is set false here for bullets, guns, aims, missiles, the
                        // ground, the skybox, the laser model and the zoom props. The other
                        // objects in this method keep whatever GameObject gives them by default.
                        ufoBullet.body.IsDisposable = false;
                        ufoBullet.body.Scale = new Vector3(0.25f);
                        ufoBullet.body.BoundingBoxSize = new Vector3(2f);
                        // This World rotates in Y, X, Z order, while the UFO above uses X, Y, Z.
                        // The two orders give the same matrix only while at most one of the three
                        // angles is non-zero.
                        ufoBullet.World = Matrix.CreateRotationY(ufoBullet.body.EulerRotation.Y) * Matrix.CreateRotationX(ufoBullet.body.EulerRotation.X) * Matrix.CreateRotationZ(ufoBullet.body.EulerRotation.Z) * Matrix.CreateScale(ufoBullet.body.Scale) * Matrix.CreateTranslation(ufoBullet.body.Position);
                        LoadEffect(ufoBullet.body.Model, ref ufoBullet.World, ref ufoBullet.sceneObject);

                        // The bullet goes into this UFO's own lstbullet, so each UFO holds a
                        // separate pool of 20.
                        ufo.lstbullet.Add(ufoBullet);
                    }

                    // The UFO starts not attacking, hidden and flagged dead, even though Health is
                    // already 80. At start it is IsDead, not Health, that marks the UFO as
                    // inactive.
                    ufo.IsAttack = false;
                    ufo.sceneObject.Visibility = ObjectVisibility.None;
                    ufo.Health = 80;
                    ufo.IsDead = true;
                    // originalPosition records the spawn point computed above before anything can
                    // move the body, for example (60, 0, -140) for i = 1.
                    ufo.originalPosition = ufo.body.Position;
                    // upperHeightLimit grows by 2 per UFO: 20, 22 and 24 for i = 0, 1 and 2.
                    ufo.upperHeightLimit = 20f + (2f * i);
                    SceneEnv.lstufo.Add(ufo);
                }
                #endregion

                #region Loading Base

                // The base is placed at (100, 0, -90), only 10 units along X from the third UFO's
                // spawn point at (110, 0, -90).
                Model BaseModal = Engine.Content.Load<Model>(@"Content/Models/Base/aa_minibase_v002");

                SceneEnv.minBase = new SunburnObject();
                SceneEnv.minBase.body = new GameObject(ref BaseModal, new Vector3(100, 0, -90), BoundingBoxTypes.Sphere);
                SceneEnv.minBase.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.minBase.body.Scale = new Vector3(1f);
                // Its 30 by 30 by 50 box is the largest collision box in this method after the
                // ground's 800.
                SceneEnv.minBase.body.BoundingBoxSize = new Vector3(30f, 30f, 50f);
                SceneEnv.minBase.World = Matrix.CreateRotationX(SceneEnv.minBase.body.EulerRotation.X) * Matrix.CreateRotationY(SceneEnv.minBase.body.EulerRotation.Y) * Matrix.CreateRotationZ(SceneEnv.minBase.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.minBase.body.Scale) * Matrix.CreateTranslation(SceneEnv.minBase.body.Position);
                LoadEffect(SceneEnv.minBase.body.Model, ref SceneEnv.minBase.World, ref SceneEnv.minBase.sceneObject);

                SceneEnv.minBase.sceneObject.Visibility = ObjectVisibility.None;

                #endregion

                #region Loading Health Box

                // The health box is placed at (1, 4, 1) and scaled by 3. It gets no
                // BoundingBoxSize, so its box stays at whatever GameObject assigns by default.
                Model HealthBoxModal = Engine.Content.Load<Model>(@"Content/Models/HealthBox/healthmodel");
                SceneEnv.FirstHealthBox = new HealthyBox();
                SceneEnv.FirstHealthBox.body = new GameObject(ref HealthBoxModal, new Vector3(1f, 4f, 1f), BoundingBoxTypes.Sphere);
                SceneEnv.FirstHealthBox.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.FirstHealthBox.body.Scale = new Vector3(3f);
                SceneEnv.FirstHealthBox.World = Matrix.CreateRotationX(SceneEnv.FirstHealthBox.body.EulerRotation.X) * Matrix.CreateRotationY(SceneEnv.FirstHealthBox.body.EulerRotation.Y) * Matrix.CreateRotationZ(SceneEnv.FirstHealthBox.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.FirstHealthBox.body.Scale) * Matrix.CreateTranslation(SceneEnv.FirstHealthBox.body.Position);
                LoadEffect(SceneEnv.FirstHealthBox.body.Model, ref SceneEnv.FirstHealthBox.World, ref SceneEnv.FirstHealthBox.sceneObject);

                SceneEnv.FirstHealthBox.sceneObject.Visibility = ObjectVisibility.None;
                // This texture is replaced with healthtexture1 in the textures section near the
                // end of this method. grenade_box is therefore the health box texture only until
                // that section runs.
                SceneEnv.FirstHealthBox.healthboxTexture = Engine.Content.Load<Texture2D>(@"Content/Textures/grenade_box");
                SceneEnv.FirstHealthBox.IsAlive = false;


                // The box starts with IsAlive and HealthBoxOn false and CanHealthBoxBeOn true.
                SceneEnv.HealthBoxOn = false;
                SceneEnv.CanHealthBoxBeOn = true;
                // Both CheckTime objects are created here, so they are non-null from the moment
                // the scene is built.
                SceneEnv.FirstHealthBox.ChkHealthBoxTimeUp = new CheckTime();
                SceneEnv.FirstHealthBox.ChkHBTimeUpAgain = new CheckTime();
                #endregion

                #region Loading MediacalEquipement
                // The medical equipment sits at the origin with a 10 by 10 by 20 box and is
                // hidden. Both scientists below also start at the origin with the same Position,
                // so all three overlap until their bodies are moved.
                Model analyzer = Engine.Content.Load<Model>(@"Content/Models/medical_equipment/aa_medical_equipment_v001");

                SceneEnv.medicalEquipment = new SunburnObject();
                SceneEnv.medicalEquipment.body = new GameObject(ref analyzer, new Vector3(0, 0, 0), BoundingBoxTypes.Sphere);
                SceneEnv.medicalEquipment.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.medicalEquipment.body.Scale = new Vector3(1f);
                SceneEnv.medicalEquipment.body.BoundingBoxSize = new Vector3(10f, 10f, 20f);
                SceneEnv.medicalEquipment.World = Matrix.CreateRotationX(SceneEnv.medicalEquipment.body.EulerRotation.X) * Matrix.CreateRotationY(SceneEnv.medicalEquipment.body.EulerRotation.Y) * Matrix.CreateRotationZ(SceneEnv.medicalEquipment.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.medicalEquipment.body.Scale) * Matrix.CreateTranslation(SceneEnv.medicalEquipment.body.Position);
                LoadEffect(SceneEnv.medicalEquipment.body.Model, ref SceneEnv.medicalEquipment.World, ref SceneEnv.medicalEquipment.sceneObject);

                SceneEnv.medicalEquipment.sceneObject.Visibility = ObjectVisibility.None;
                #endregion

                #region Loading scientists

                // Both scientists load the same asset name. ContentManager caches loaded assets by
                // name, so scientist2Model below is the same Model instance as this one.
                Model scientist1Model = Engine.Content.Load<Model>(@"Content/Models/Scientist/man");
                SceneEnv.scientist1 = new SunburnObject();
                SceneEnv.scientist1.body = new GameObject(ref scientist1Model, new Vector3(0, 0, 0), BoundingBoxTypes.Sphere);
                SceneEnv.scientist1.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.scientist1.body.Scale = new Vector3(1f);
                // Each scientist gets an 8 by 10 by 8 box, the same size given to each alien
                // fireball.
                SceneEnv.scientist1.body.BoundingBoxSize = new Vector3(8f, 10f, 8f);
                SceneEnv.scientist1.World = Matrix.CreateRotationX(SceneEnv.scientist1.body.EulerRotation.X) * Matrix.CreateRotationY(SceneEnv.scientist1.body.EulerRotation.Y) * Matrix.CreateRotationZ(SceneEnv.scientist1.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.scientist1.body.Scale) * Matrix.CreateTranslation(SceneEnv.scientist1.body.Position);
                LoadEffect(SceneEnv.scientist1.body.Model, ref SceneEnv.scientist1.World, ref SceneEnv.scientist1.sceneObject);

                SceneEnv.scientist1.sceneObject.Visibility = ObjectVisibility.None;


                // This repeats the asset name loaded for scientist1, so this Load returns that
                // cached Model rather than a second copy.
                Model scientist2Model = Engine.Content.Load<Model>(@"Content/Models/Scientist/man");
                SceneEnv.scientist2 = new SunburnObject();
                SceneEnv.scientist2.body = new GameObject(ref scientist2Model, new Vector3(0, 0, 0), BoundingBoxTypes.Sphere);
                SceneEnv.scientist2.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.scientist2.body.Scale = new Vector3(1f);
                SceneEnv.scientist2.body.BoundingBoxSize = new Vector3(8f, 10f, 8f);
                SceneEnv.scientist2.World = Matrix.CreateRotationX(SceneEnv.scientist2.body.EulerRotation.X) * Matrix.CreateRotationY(SceneEnv.scientist2.body.EulerRotation.Y) * Matrix.CreateRotationZ(SceneEnv.scientist2.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.scientist2.body.Scale) * Matrix.CreateTranslation(SceneEnv.scientist2.body.Position);
                LoadEffect(SceneEnv.scientist2.body.Model, ref SceneEnv.scientist2.World, ref SceneEnv.scientist2.sceneObject);

                SceneEnv.scientist2.sceneObject.Visibility = ObjectVisibility.None;
                #endregion
                #region Loading Platform
                // The ground is placed at Vector3.Zero and given an 800-unit box. That box covers
                // far more than the -200 to 200 spawn range used for the crop machines.
                Model Platformmodel = Engine.Content.Load<Model>(@"Content/Models/Ground/aa_scene_composition_10");

                SceneEnv.platform = new SunburnObject();
                SceneEnv.platform.body = new GameObject(ref Platformmodel, Vector3.Zero, BoundingBoxTypes.Sphere);
                SceneEnv.platform.body.SetBoundaryPoints(minPos, maxPos);
                // Only the ground, among the scenery pieces, is marked non-disposable.
                SceneEnv.platform.body.IsDisposable = false;
                SceneEnv.platform.body.BoundingBoxSize = new Vector3(800f);

                // The ground's World uses only scale and translation, with no rotation. Since
                // Scale is never assigned here, it uses GameObject's default scale.
                SceneEnv.platform.World = Matrix.CreateScale(SceneEnv.platform.body.Scale) * Matrix.CreateTranslation(SceneEnv.platform.body.Position);
                // Unlike almost every other static object here, the ground's Visibility is never
                // set to None afterwards. It stays as LoadEffect leaves it.
                LoadEffect(SceneEnv.platform.body.Model, ref SceneEnv.platform.World, ref SceneEnv.platform.sceneObject);
                #endregion

                #region Loading Skybox effects
                // The sky box uses three assets: a cube model, the Skybox effect and the
                // skyboxtex6 cube texture.
                Model sbModel = Engine.Content.Load<Model>(@"Content/Models/SkyBox/skycube");
                Effect sbEffect = Engine.Content.Load<Effect>(@"Content/Models/SkyBox/Skybox");
                TextureCube sbTexture = Engine.Content.Load<TextureCube>(@"Content/Models/SkyBox/skyboxtex6");
                // The sky box is offset 5 units down on Y and receives the second entry of level1.
                // Size 4000 is five times the ground's 800-unit box.
                skybox = new SkyBox(sbModel, sbEffect, sbTexture, new Vector3(0f, -5f, 0f), level1[1]);
                skybox.Size = 4000f;
                skybox.IsDisposable = false;

                #endregion

                #region Loading Aliens
                // One SkinnedModel and one fireball Model are shared across all 20 aliens built
                // below.
                SkinnedModel alienModel = Engine.Content.Load<SkinnedModel>(@"Content/Models/Alien1/redindian_animations_v001");
                Model bulletModel = Engine.Content.Load<Model>(@"Content/Models/Alien/Bullet/aa_powerball_3");

                for (int i = 0; i < 20; i++)
                {
                    Alien alien = new Alien();
                    // Each alien holds a reference to the same player object, which is why player
                    // must exist before LoadAssets runs.
                    alien.player = player;
                    // The AnimationGO is built from the shared skinned model, with a 0.75 scale
                    // set in the initializer. That scale is in place before the World below reads
                    // it.
                    alien.body = new AnimationGO(alienModel)
                    {
                        scale = new Vector3(0.75f)
                    };

                    #region Alien firball
                    // Each alien gets its own fireball, built with the same recipe as the static
                    // props, left at the origin and hidden.
                    alien.FireBall = new SunburnObject();
                    alien.FireBall.body = new GameObject(ref bulletModel, new Vector3(0, 0, 0), BoundingBoxTypes.Sphere);
                    alien.FireBall.body.SetBoundaryPoints(minPos, maxPos);
                    alien.FireBall.body.Scale = new Vector3(0.75f);
                    alien.FireBall.body.BoundingBoxSize = new Vector3(8f, 10f, 8f);
                    alien.FireBall.World = Matrix.CreateRotationX(alien.FireBall.body.EulerRotation.X) * Matrix.CreateRotationY(alien.FireBall.body.EulerRotation.Y) * Matrix.CreateRotationZ(alien.FireBall.body.EulerRotation.Z) * Matrix.CreateScale(alien.FireBall.body.Scale) * Matrix.CreateTranslation(alien.FireBall.body.Position);
                    LoadEffect(alien.FireBall.body.Model, ref alien.FireBall.World, ref alien.FireBall.sceneObject);

                    alien.FireBall.sceneObject.Visibility = ObjectVisibility.None;
                    #endregion

                    #region Alien body

                    // Both corner vectors have Y = 0, so every alien spawns on the ground plane.
                    // If GetRandomVector3 picks between its two corners, X and Z fall between -100
                    // and 100.
                    alien.body.position = RandomVarClass.GetRandomVector3(new Vector3(-100, 0, -100), new Vector3(100, 0, 100));

                    // Animated bodies skip LoadEffect. Their AnimationSceneObject is handed
                    // straight to the scene's ObjectManager, after the position is set but before
                    // World is assigned.
                    sceneInterface.ObjectManager.Submit(alien.body.AnimationSceneObject);
                    alien.body.BoundingBoxSize = new Vector3(2f, 12f, 2f);
                    // World reads the lowercase scale and position fields of AnimationGO set just
                    // above, so it includes the 0.75 scale and the random spawn point.
                    alien.body.AnimationSceneObject.World = Matrix.CreateRotationX(alien.body.Rotation.X) * Matrix.CreateRotationY(alien.body.Rotation.Y) * Matrix.CreateRotationZ(alien.body.Rotation.Z) * Matrix.CreateScale(alien.body.scale) * Matrix.CreateTranslation(alien.body.position);

                    // Every alien starts with state AlienState.None and deathSoundDone false.
                    // Unlike the crop machines and UFOs, the alien body's Visibility is not
                    // touched here.
                    alien.deathSoundDone = false;
                    alien.state = AlienState.None;

                    #endregion

                    SceneEnv.lstAliens.Add(alien);
                }

                #endregion

                #region Loading Alien cropMachines

                // One skinned model and one bullet model are shared by all four crop machines and
                // their 16 fireballs.
                SkinnedModel CropMachineModel = Engine.Content.Load<SkinnedModel>(@"Content/Models/CropMachine/aa_cropmachine_animation_v001");
                Model fireballModel = Engine.Content.Load<Model>(@"Content/Models/CropMachine/Bullet/aa_cropmechine_bullet");
                // Four machines are built, with Index 0 to 3 and Health 100 each.
                for (int i = 0; i < 4; i++)
                {
                    CropMachine cropMachine = new CropMachine();
                    cropMachine.player = player;
                    cropMachine.body = new AnimationGO(CropMachineModel)
                    {
                        scale = new Vector3(1f)
                    };

                    cropMachine.Index = i;
                    cropMachine.Health = 100;

                    cropMachine.IsBurned = false;
                    // Each machine gets a fresh four-slot FireBall array. Every slot's
                    // FireBallObject is assigned before its fields are set, so all 16 fireballs
                    // exist once the outer loop ends.
                    cropMachine.CMFireBalls = new CropMachine.FireBall[4];
                    for (int j = 0; j < 4; j++)
                    {
                        cropMachine.CMFireBalls[j].FireBallObject = new SunburnObject();
                        // Fireballs are parked at (-400, 0, -400). They are scaled unevenly to 4,
                        // 2, 4, while the collision box stays a 3-unit cube.
                        cropMachine.CMFireBalls[j].FireBallObject.body = new GameObject(ref fireballModel, new Vector3(-400, 0, -400), BoundingBoxTypes.Sphere);
                        cropMachine.CMFireBalls[j].FireBallObject.body.SetBoundaryPoints(minPos, maxPos);
                        cropMachine.CMFireBalls[j].FireBallObject.body.Scale = new Vector3(4, 2, 4);
                        cropMachine.CMFireBalls[j].FireBallObject.body.BoundingBoxSize = new Vector3(3f, 3f, 3f);
                        // Rotation comes before the 4, 2, 4 scale in this product, so a non-zero
                        // rotation turns the fireball first and only then squashes it along world
                        // Y.
                        cropMachine.CMFireBalls[j].FireBallObject.World = Matrix.CreateRotationX(cropMachine.CMFireBalls[j].FireBallObject.body.EulerRotation.X) * Matrix.CreateRotationY(cropMachine.CMFireBalls[j].FireBallObject.body.EulerRotation.Y) * Matrix.CreateRotationZ(cropMachine.CMFireBalls[j].FireBallObject.body.EulerRotation.Z) * Matrix.CreateScale(cropMachine.CMFireBalls[j].FireBallObject.body.Scale) * Matrix.CreateTranslation(cropMachine.CMFireBalls[j].FireBallObject.body.Position);
                        LoadEffect(cropMachine.CMFireBalls[j].FireBallObject.body.Model, ref cropMachine.CMFireBalls[j].FireBallObject.World, ref cropMachine.CMFireBalls[j].FireBallObject.sceneObject);

                        cropMachine.CMFireBalls[j].FireBallObject.sceneObject.Visibility = ObjectVisibility.None;
                    }




                    // The spawn range is twice the aliens' range: X and Z between -200 and 200 at
                    // Y = 0, if GetRandomVector3 spans its two corners.
                    cropMachine.body.position = RandomVarClass.GetRandomVector3(new Vector3(-200, 0, -200), new Vector3(200, 0, 200));

                    // The machine body is submitted to the ObjectManager exactly like an alien
                    // body.
                    sceneInterface.ObjectManager.Submit(cropMachine.body.AnimationSceneObject);
                    cropMachine.body.BoundingBoxSize = new Vector3(4f, 10f, 4f);
                    // Unlike the alien body, this World rotates in Y, X, Z order.
                    cropMachine.body.AnimationSceneObject.World = Matrix.CreateRotationY(cropMachine.body.Rotation.Y) * Matrix.CreateRotationX(cropMachine.body.Rotation.X) * Matrix.CreateRotationZ(cropMachine.body.Rotation.Z) * Matrix.CreateScale(cropMachine.body.scale) * Matrix.CreateTranslation(cropMachine.body.position);
                    // The Walk clip is started at time zero even though the machine is hidden on
                    // the next line, so it is already playing while the machine is hidden.
                    cropMachine.body.PlayAnimation("Walk", System.TimeSpan.Zero);
                    cropMachine.body.AnimationSceneObject.Visibility = ObjectVisibility.None;

                    SceneEnv.lstCropMachines.Add(cropMachine);
                }


                #endregion

                #region Initialize Guns

                //----Pistol-----//
                player.pistol = new Gun();
                // The pistol is built first and becomes currentGun below. The UGI, machine gun,
                // laser gun and missile launcher follow the same pattern with different stats.
                Model gun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_pistol");
                player.pistol.body = new GameObject(ref gun, Vector3.Zero, BoundingBoxTypes.Sphere);
                // 1.57 radians is close to a quarter turn about Y. The UGI, machine gun and laser
                // gun get the same turn, while the missile launcher and the zoom props set none.
                player.pistol.body.EulerRotation = new Vector3(0, 1.57f, 0);
                player.pistol.body.SetBoundaryPoints(minPos, maxPos);
                player.pistol.body.IsDisposable = false;
                player.pistol.body.Scale = new Vector3(1f);
                // inverseWorld is set true for every gun, both aims, the missiles and the laser
                // model. The plain bullets in the first four pools leave it unset.
                player.pistol.inverseWorld = true;
                // Pistol settings are bullet speed 2, not automatic and zero fire interval. The
                // other guns use speeds of 3 for the UGI, 5 for the machine gun, 10 for the laser
                // gun and 6 for the missile launcher.
                player.pistol.bulletSpeed = 2f;
                player.pistol.isAutomatic = false;
                player.pistol.fireInterVal = 0f;
                player.pistol.soundName = "pistol";
                player.pistol.World = Matrix.CreateRotationY(player.pistol.body.EulerRotation.Y) * Matrix.CreateRotationX(player.pistol.body.EulerRotation.X) *
                Matrix.CreateRotationZ(player.pistol.body.EulerRotation.Z) * Matrix.CreateScale(player.pistol.body.Scale) * Matrix.CreateTranslation(player.pistol.body.Position);
                LoadEffect(player.pistol.body.Model, ref player.pistol.World, ref player.pistol.sceneObject);
                player.pistol.sceneObject.Visibility = ObjectVisibility.None;

                // This one bullet Model feeds the pools of the pistol, UGI, machine gun and laser
                // gun. Only the missile launcher loads its own missile model.
                Model bullet = Engine.Content.Load<Model>(@"Content/Models/Gun/bullet");
                // The pistol gets 20 bullets, the UGI, machine gun and laser gun 40 each, and the
                // missile launcher 5.
                for (int i = 0; i < 20; i++)
                {
                    Bullet bullets = new Bullet();
                    bullets.body = new GameObject(ref bullet, Vector3.Zero, BoundingBoxTypes.Sphere);
                    bullets.body.SetBoundaryPoints(minPos, maxPos);
                    bullets.body.IsDisposable = false;
                    bullets.body.Scale = new Vector3(1f);
                    bullets.World = Matrix.CreateRotationY(bullets.body.EulerRotation.Y) * Matrix.CreateRotationX(bullets.body.EulerRotation.X) * Matrix.CreateRotationZ(bullets.body.EulerRotation.Z) * Matrix.CreateScale(bullets.body.Scale) * Matrix.CreateTranslation(bullets.body.Position);
                    // Only the pistol's bullets assign bulletRay here. The other pools leave it as
                    // Bullet initialises it.
                    bullets.bulletRay = new Ray();
                    LoadEffect(bullets.body.Model, ref bullets.World, ref bullets.sceneObject);
                    player.pistol.lstbullet.Add(bullets);
                }
                // currentGun points at the pistol, which is also the only gun marked IsBought and
                // added to lstAvailableWeapons in the shop section.
                player.currentGun = player.pistol;


                //----UGI - gun -----//
                player.UGI = new Gun();
                Model UGIgun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_ugigun");
                player.UGI.body = new GameObject(ref UGIgun, Vector3.Zero, BoundingBoxTypes.Sphere);
                player.UGI.body.EulerRotation = new Vector3(0, 1.57f, 0);
                player.UGI.body.SetBoundaryPoints(minPos, maxPos);
                player.UGI.body.IsDisposable = false;
                player.UGI.body.Scale = new Vector3(1f);
                player.UGI.inverseWorld = true;
                player.UGI.soundName = "UGI";
                player.UGI.bulletSpeed = 3f;
                player.UGI.World = Matrix.CreateRotationY(player.UGI.body.EulerRotation.Y) * Matrix.CreateRotationX(player.UGI.body.EulerRotation.X) *
                Matrix.CreateRotationZ(player.UGI.body.EulerRotation.Z) * Matrix.CreateScale(player.UGI.body.Scale) * Matrix.CreateTranslation(player.UGI.body.Position);
                LoadEffect(player.UGI.body.Model, ref player.UGI.World, ref player.UGI.sceneObject);
                player.UGI.sceneObject.Visibility = ObjectVisibility.None;


                for (int i = 0; i < 40; i++)
                {
                    Bullet bullets = new Bullet();
                    bullets.body = new GameObject(ref bullet, Vector3.Zero, BoundingBoxTypes.Sphere);
                    bullets.body.SetBoundaryPoints(minPos, maxPos);
                    bullets.body.IsDisposable = false;
                    // UGI bullets get no explicit Scale, so unlike the pistol's explicit 1 they
                    // keep GameObject's default scale.
                    bullets.World = Matrix.CreateRotationY(bullets.body.EulerRotation.Y) * Matrix.CreateRotationX(bullets.body.EulerRotation.X) * Matrix.CreateRotationZ(bullets.body.EulerRotation.Z) * Matrix.CreateScale(bullets.body.Scale) * Matrix.CreateTranslation(bullets.body.Position);
                    LoadEffect(bullets.body.Model, ref bullets.World, ref bullets.sceneObject);
                    // These two settings sit inside the loop and are written on each of the 40
                    // passes with the same values. The UGI ends up not automatic with a zero fire
                    // interval.
                    player.UGI.isAutomatic = false;
                    player.UGI.fireInterVal = 0f;
                    player.UGI.lstbullet.Add(bullets);
                }

                //----Machine gun---//
                player.machineGun = new Gun();
                // The machine gun is set automatic as soon as it is created and given a 0.05 fire
                // interval, the same value the laser gun gets.
                player.machineGun.isAutomatic = true;
                player.machineGun.fireInterVal = 0.05f;
                Model mcGun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_machinegun");
                player.machineGun.body = new GameObject(ref mcGun, Vector3.Zero, BoundingBoxTypes.Sphere);
                player.machineGun.body.EulerRotation = new Vector3(0, 1.57f, 0);
                player.machineGun.body.SetBoundaryPoints(minPos, maxPos);
                player.machineGun.body.IsDisposable = false;
                player.machineGun.body.Scale = new Vector3(1f);
                player.machineGun.inverseWorld = true;
                player.machineGun.soundName = "machinegun";
                player.machineGun.bulletSpeed = 5f;
                player.machineGun.World = Matrix.CreateRotationY(player.machineGun.body.EulerRotation.Y) * Matrix.CreateRotationX(player.machineGun.body.EulerRotation.X) *
                Matrix.CreateRotationZ(player.machineGun.body.EulerRotation.Z) * Matrix.CreateScale(player.machineGun.body.Scale) * Matrix.CreateTranslation(player.machineGun.body.Position);
                LoadEffect(player.machineGun.body.Model, ref player.machineGun.World, ref player.machineGun.sceneObject);
                player.machineGun.sceneObject.Visibility = ObjectVisibility.None;


                // The machine gun's 40 bullets reuse the shared bullet Model and, like the UGI's,
                // get no explicit Scale.
                for (int i = 0; i < 40; i++)
                {
                    Bullet bullets = new Bullet();
                    bullets.body = new GameObject(ref bullet, Vector3.Zero, BoundingBoxTypes.Sphere);
                    bullets.body.SetBoundaryPoints(minPos, maxPos);
                    bullets.body.IsDisposable = false;
                    bullets.World = Matrix.CreateRotationY(bullets.body.EulerRotation.Y) * Matrix.CreateRotationX(bullets.body.EulerRotation.X) * Matrix.CreateRotationZ(bullets.body.EulerRotation.Z) * Matrix.CreateScale(bullets.body.Scale) * Matrix.CreateTranslation(bullets.body.Position);
                    LoadEffect(bullets.body.Model, ref bullets.World, ref bullets.sceneObject);
                    player.machineGun.lstbullet.Add(bullets);
                }

                //----Laser gun---//
                player.laserGun = new Gun();
                // isAutomatic is first set false here and later set true after soundName, so the
                // laser gun ends up automatic. fireInterVal stays 0.05.
                player.laserGun.isAutomatic = false;
                player.laserGun.fireInterVal = 0.05f;
                Model laserGun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_lasergun");
                // Unlike the other guns, which start at Vector3.Zero, the laser gun body starts at
                // a fixed point away from the origin.
                player.laserGun.body = new GameObject(ref laserGun, new Vector3(-190.079f, 0, -96.503f), BoundingBoxTypes.Sphere);
                player.laserGun.body.EulerRotation = new Vector3(0, 1.57f, 0);
                player.laserGun.body.SetBoundaryPoints(minPos, maxPos);
                player.laserGun.body.IsDisposable = false;
                player.laserGun.body.Scale = new Vector3(1f);
                player.laserGun.inverseWorld = true;
                player.laserGun.soundName = "laser_sound";

                player.laserGun.bulletSpeed = 10f;
                player.laserGun.isAutomatic = true;
                player.laserGun.World = Matrix.CreateRotationY(player.laserGun.body.EulerRotation.Y) * Matrix.CreateRotationX(player.laserGun.body.EulerRotation.X) * Matrix.CreateRotationZ(player.laserGun.body.EulerRotation.Z) * Matrix.CreateScale(player.laserGun.body.Scale) * Matrix.CreateTranslation(player.laserGun.body.Position);
                LoadEffect(player.laserGun.body.Model, ref player.laserGun.World, ref player.laserGun.sceneObject);
                player.laserGun.sceneObject.Visibility = ObjectVisibility.None;


                for (int i = 0; i < 40; i++)
                {
                    Bullet bullets = new Bullet();
                    bullets.body = new GameObject(ref bullet, Vector3.Zero, BoundingBoxTypes.Sphere);
                    bullets.body.SetBoundaryPoints(minPos, maxPos);
                    bullets.body.IsDisposable = false;
                    bullets.World = Matrix.CreateRotationY(bullets.body.EulerRotation.Y) * Matrix.CreateRotationX(bullets.body.EulerRotation.X) * Matrix.CreateRotationZ(bullets.body.EulerRotation.Z) * Matrix.CreateScale(bullets.body.Scale) * Matrix.CreateTranslation(bullets.body.Position);
                    LoadEffect(bullets.body.Model, ref bullets.World, ref bullets.sceneObject);
                    player.laserGun.lstbullet.Add(bullets);
                }


                //----MissileLauncher---//
                player.missileLauncher = new Gun();
                player.missileLauncher.isAutomatic = false;
                player.missileLauncher.fireInterVal = 0f;
                // Two models are loaded here: the launcher body and the missile used for its
                // ammunition pool.
                Model missileLauncher = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_rocket_lancher");
                Model missile = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_missile");
                player.missileLauncher.body = new GameObject(ref missileLauncher, Vector3.Zero, BoundingBoxTypes.Sphere);
                player.missileLauncher.body.SetBoundaryPoints(minPos, maxPos);
                player.missileLauncher.body.IsDisposable = false;
                // The launcher body is scaled down to 0.6 and, unlike the other guns, gets no
                // quarter-turn EulerRotation.
                player.missileLauncher.body.Scale = new Vector3(0.6f);
                player.missileLauncher.inverseWorld = true;
                player.missileLauncher.soundName = "missile";
                player.missileLauncher.bulletSpeed = 6f;
                player.missileLauncher.World = Matrix.CreateRotationY(player.missileLauncher.body.EulerRotation.Y) * Matrix.CreateRotationX(player.missileLauncher.body.EulerRotation.X) * Matrix.CreateRotationZ(player.missileLauncher.body.EulerRotation.Z) * Matrix.CreateScale(player.missileLauncher.body.Scale) * Matrix.CreateTranslation(player.missileLauncher.body.Position);
                LoadEffect(player.missileLauncher.body.Model, ref player.missileLauncher.World, ref player.missileLauncher.sceneObject);
                player.missileLauncher.sceneObject.Visibility = ObjectVisibility.None;



                // Five missiles, the smallest pool of any gun, each scaled by 4 and marked
                // inverseWorld, unlike the plain bullets.
                for (int i = 0; i < 5; i++)
                {
                    Bullet bullets = new Bullet();
                    bullets.body = new GameObject(ref missile, Vector3.Zero, BoundingBoxTypes.Sphere);
                    bullets.body.SetBoundaryPoints(minPos, maxPos);
                    bullets.body.IsDisposable = false;
                    bullets.body.Scale = new Vector3(4f);
                    bullets.World = Matrix.CreateRotationY(bullets.body.EulerRotation.Y) * Matrix.CreateRotationX(bullets.body.EulerRotation.X) * Matrix.CreateRotationZ(bullets.body.EulerRotation.Z) * Matrix.CreateScale(bullets.body.Scale) * Matrix.CreateTranslation(bullets.body.Position);
                    bullets.inverseWorld = true;
                    LoadEffect(bullets.body.Model, ref bullets.World, ref bullets.sceneObject);
                    player.missileLauncher.lstbullet.Add(bullets);
                }

                // The missile launcher aim is created at the launcher body's position, which is
                // Vector3.Zero because that body was built there.
                player.missleLancherAim = new SunburnObject();
                Model MissleLancher = Engine.Content.Load<Model>(@"Content/Models/Aim/aa_aim_model_v003");
                // Position is read once at this moment, so the aim does not follow the launcher if
                // the launcher moves later.
                player.missleLancherAim.body = new GameObject(ref MissleLancher, player.missileLauncher.body.Position, BoundingBoxTypes.Sphere);
                player.missleLancherAim.body.SetBoundaryPoints(minPos, maxPos);
                player.missleLancherAim.body.IsDisposable = false;
                player.missleLancherAim.body.Scale = new Vector3(8f);
                player.missleLancherAim.World = Matrix.CreateRotationY(player.missleLancherAim.body.EulerRotation.Y) * Matrix.CreateRotationX(player.missleLancherAim.body.EulerRotation.X) * Matrix.CreateRotationZ(player.missleLancherAim.body.EulerRotation.Z) * Matrix.CreateScale(player.missleLancherAim.body.Scale) * Matrix.CreateTranslation(player.missleLancherAim.body.Position);

                player.missleLancherAim.inverseWorld = true;
                LoadEffect(player.missleLancherAim.body.Model, ref player.missleLancherAim.World, ref player.missleLancherAim.sceneObject);
                player.missleLancherAim.sceneObject.Visibility = ObjectVisibility.None;

                // The generic gun aim is also placed at the missile launcher's position rather
                // than at any other gun's. Both aims are scaled by 8 and hidden.
                player.gunsAim = new SunburnObject();
                Model gunsAim = Engine.Content.Load<Model>(@"Content/Models/Aim/aa_aim1_v001");
                player.gunsAim.body = new GameObject(ref gunsAim, player.missileLauncher.body.Position, BoundingBoxTypes.Sphere);
                player.gunsAim.body.SetBoundaryPoints(minPos, maxPos);
                player.gunsAim.body.IsDisposable = false;
                player.gunsAim.body.Scale = new Vector3(8f);
                player.gunsAim.World = Matrix.CreateRotationY(player.gunsAim.body.EulerRotation.Y) * Matrix.CreateRotationX(player.gunsAim.body.EulerRotation.X) * Matrix.CreateRotationZ(player.gunsAim.body.EulerRotation.Z) * Matrix.CreateScale(player.gunsAim.body.Scale) * Matrix.CreateTranslation(player.gunsAim.body.Position);

                player.gunsAim.inverseWorld = true;
                LoadEffect(player.gunsAim.body.Model, ref player.gunsAim.World, ref player.gunsAim.sceneObject);
                player.gunsAim.sceneObject.Visibility = ObjectVisibility.None;

                #endregion

                #region Loading Weapons shop
                // The shop settings are written through locals taken from the player's gun fields.
                // Gun prices climb 100, 5000, 10000, 15000 and 20000, ammo prices 0, 50, 100, 200
                // and 500, and GunIndex runs 1 to 5 in the same order.
                Gun pistolGun = player.pistol;
                pistolGun.texture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/pistol_640");
                // The pistol is the only gun both bought and selected at start, matching its role
                // as currentGun.
                pistolGun.IsBought = true;
                pistolGun.isSelected = true;
                // texture and armTexture load the same asset name, so ContentManager hands back
                // one cached Texture2D for both fields. The same happens for each gun below.
                pistolGun.armTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/pistol_640");
                pistolGun.GunPrice = 100;
                pistolGun.AmmunoPrice = 0;
                pistolGun.WeaponName = "Pistol";
                pistolGun.Name = "Pistol";
                // pos anchors the shop row. Each later gun sits 160 to the right of the one before
                // it: UGI at (382, 182), machine gun at (542, 182), laser gun at (702, 182) and
                // missile launcher at (862, 182).
                pistolGun.pos = new Vector2(222,182);
                pistolGun.Info = "Range: 100";
                pistolGun.GunIndex = 1;
                pistolGun.tabTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/tab1");
                pistolGun.armtab = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/pistol");
                pistolGun.currentGunTex = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/pistol");
                pistolGun.ammunoTex = Engine.Content.Load<Texture2D>(@"Content/shoping screen/pistol_magazine");


                Gun UGIGun = player.UGI;
                UGIGun.texture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/ugi_640");
                UGIGun.IsBought = false;
                UGIGun.isSelected = false;
                UGIGun.armTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/ugi_640");
                UGIGun.GunPrice = 5000;
                UGIGun.AmmunoPrice = 50;
                UGIGun.WeaponName = "UGI";
                UGIGun.Name = "UGI";
                // This is derived from pistolGun.pos, so changing the pistol's entry shifts every
                // later entry by the same amount.
                UGIGun.pos = pistolGun.pos + new Vector2(160, 0);
                UGIGun.Info = "Range: 140";
                UGIGun.GunIndex = 2;
                UGIGun.tabTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/tab2");
                UGIGun.armtab = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/ugi_gun_button");
                UGIGun.currentGunTex = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/ugi_gun_button");
                UGIGun.ammunoTex = Engine.Content.Load<Texture2D>(@"Content/shoping screen/ugi_magazine");


                Gun machineGun = player.machineGun;
                machineGun.texture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/machine_gun_640");
                machineGun.IsBought = false;
                machineGun.isSelected = false;
                machineGun.armTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/machine_gun_640");
                machineGun.GunPrice = 10000;
                machineGun.AmmunoPrice = 100;
                machineGun.WeaponName = "MachineGun";
                machineGun.Name = "MachineGun";
                machineGun.pos = UGIGun.pos + new Vector2(160, 0);
                machineGun.Info = "Range: 180";
                machineGun.GunIndex = 3;
                machineGun.tabTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/tab3");
                machineGun.armtab = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/machine_gun");
                machineGun.currentGunTex = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/machine_gun");
                machineGun.ammunoTex = Engine.Content.Load<Texture2D>(@"Content/shoping screen/machine_gun_magazine");

                Gun laserGuns = player.laserGun;
                laserGuns.texture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/laser_gun_640");
                laserGuns.IsBought = false;
                laserGuns.isSelected = false;
                laserGuns.armTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/laser_gun_640");
                laserGuns.GunPrice = 15000;
                laserGuns.AmmunoPrice = 200;
                laserGuns.WeaponName = "LaserGun";
                laserGuns.Name = "LaserGun";
                laserGuns.pos = machineGun.pos + new Vector2(160, 0);
                laserGuns.Info = "Range: 220";
                laserGuns.GunIndex = 4;
                laserGuns.tabTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/tab4");
                laserGuns.armtab = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/laser_gun");
                laserGuns.currentGunTex = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/laser_gun");
                // The laser gun's ammunoTex loads the machine gun magazine asset, so through the
                // content cache it uses the same Texture2D as the machine gun.
                laserGuns.ammunoTex = Engine.Content.Load<Texture2D>(@"Content/shoping screen/machine_gun_magazine");

                Gun missileLaucherGun = player.missileLauncher;
                missileLaucherGun.texture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/rocket_lancher_640");
                missileLaucherGun.IsBought = false;
                missileLaucherGun.isSelected = false;
                missileLaucherGun.armTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/rocket_lancher_640");
                missileLaucherGun.GunPrice = 20000;
                missileLaucherGun.AmmunoPrice = 500;
                missileLaucherGun.WeaponName = "MissileLauncher";
                missileLaucherGun.Name = "MissileLauncher";
                missileLaucherGun.pos = laserGuns.pos + new Vector2(160, 0);
                missileLaucherGun.Info = "Range: 300";
                missileLaucherGun.GunIndex = 5;
                missileLaucherGun.tabTexture = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/tab5");
                missileLaucherGun.armtab = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/rocket_launcher");
                missileLaucherGun.currentGunTex = Engine.Content.Load<Texture2D>(@"Content/Models/WeaponShop/rocket_launcher");
                missileLaucherGun.ammunoTex = Engine.Content.Load<Texture2D>(@"Content/shoping screen/rockets");

                // lstMachineItem and lstWeapon are reached through the Player type, not the player
                // instance. Both receive the same five guns in the same order.
                Player.lstMachineItem.Add(pistolGun);
                Player.lstMachineItem.Add(UGIGun);
                Player.lstMachineItem.Add(machineGun);
                Player.lstMachineItem.Add(laserGuns);
                Player.lstMachineItem.Add(missileLaucherGun);

                Player.lstWeapon.Add(pistolGun);
                Player.lstWeapon.Add(UGIGun);
                Player.lstWeapon.Add(machineGun);
                Player.lstWeapon.Add(laserGuns);
                Player.lstWeapon.Add(missileLaucherGun);

                // Only the pistol starts in lstAvailableWeapons.
                Player.lstAvailableWeapons.Add(pistolGun);



                // These indices assume lstWeapon was empty before the five adds above. Then index
                // 0 is the pistol, whose totalbullets is left alone, and indices 1 to 4 are the
                // UGI, machine gun, laser gun and missile launcher, which start with zero.
                Player.lstWeapon[1].totalbullets = 0;
                Player.lstWeapon[2].totalbullets = 0;
                Player.lstWeapon[3].totalbullets = 0;
                Player.lstWeapon[4].totalbullets = 0;

                #endregion


                #region Loading Arrows
                // One arrow Model is shared by every arrow built in the loop below.
                Model arrowmodel = Engine.Content.Load<Model>(@"Content/Models/Arrow/arrow");
                // i runs from 0 through 11 inclusive, so 12 arrows are built, all at (0, 5, 0),
                // scaled by 1.5 and hidden.
                for (int i = 0; i <= 11; i++)
                {
                    Arrow arw = new Arrow();
                    arw.body = new GameObject(ref arrowmodel, new Vector3(0, 5, 0), BoundingBoxTypes.Sphere);
                    arw.body.SetBoundaryPoints(minPos, maxPos);
                    arw.body.Scale = new Vector3(1.5f);
                    arw.World = Matrix.CreateRotationY(arw.body.EulerRotation.Y) * Matrix.CreateRotationX(arw.body.EulerRotation.X) * Matrix.CreateRotationZ(arw.body.EulerRotation.Z) * Matrix.CreateScale(arw.body.Scale) * Matrix.CreateTranslation(arw.body.Position);
                    LoadEffect(arw.body.Model, ref arw.World, ref arw.sceneObject);
                    arw.sceneObject.Visibility = ObjectVisibility.None;
                    // lstarrow is filled here. PositionArrows is called only after this loop, in
                    // the textures section.
                    lstarrow.Add(arw);

                }
                #endregion

                #region Loading lasermodel
                // The laser bullet is a single object held on player, not a pool like the other
                // guns' ammunition.
                Model bulletmodel = Engine.Content.Load<Model>(@"Content/aa_weapons/laser_bullet_100x");
                player.lasermodel = new LaserBulletmodel();
                player.lasermodel.body = new GameObject(ref bulletmodel, Vector3.Zero, BoundingBoxTypes.Sphere);
                player.lasermodel.body.SetBoundaryPoints(minPos, maxPos);
                player.lasermodel.body.IsDisposable = false;
                player.lasermodel.inverseWorld = true;
                player.lasermodel.World = Matrix.CreateRotationY(player.lasermodel.body.EulerRotation.Y) * Matrix.CreateRotationX(player.lasermodel.body.EulerRotation.X) * Matrix.CreateRotationZ(player.lasermodel.body.EulerRotation.Z) * Matrix.CreateScale(player.lasermodel.body.Scale) * Matrix.CreateTranslation(player.lasermodel.body.Position);
                // Unlike the gun bullets and most props, the laser model's Visibility is not set
                // here.
                LoadEffect(player.lasermodel.body.Model, ref player.lasermodel.World, ref player.lasermodel.sceneObject);

                #endregion

                #region Loading GameObject

                //-----------Grenade ------------//
                //Collect player grenades
                Model granade = Engine.Content.Load<Model>(@"Content/Models/Granades/aa_hand_granade");
                // Ten grenades go into Player's shared grenade list. Each one starts at (1, 1, 1),
                // scaled by 2, hidden, with state None and its own CheckTime.
                for (int i = 0; i < 10; i++)
                {
                    Grenade gr = new Grenade();
                    gr.body = new GameObject(ref granade, new Vector3(1f, 1f, 1f), BoundingBoxTypes.Sphere);
                    gr.body.SetBoundaryPoints(minPos, maxPos);
                    gr.body.Scale = new Vector3(2f);
                    gr.World = Matrix.CreateRotationX(gr.body.EulerRotation.X) * Matrix.CreateRotationY(gr.body.EulerRotation.Y) * Matrix.CreateRotationZ(gr.body.EulerRotation.Z) * Matrix.CreateScale(gr.body.Scale) * Matrix.CreateTranslation(gr.body.Position);
                    LoadEffect(gr.body.Model, ref gr.World, ref gr.sceneObject);
                    gr.sceneObject.Visibility = ObjectVisibility.None;
                    gr.state = BulletModelState.None;
                    gr.ChkGrenadeTimeUp = new CheckTime();
                    Player.lstgrenade.Add(gr);
                }

                //-----------Grenade ends------------//

                #region Loading GrenadeBox

                Model GrenadeBoxModal = Engine.Content.Load<Model>(@"Content/Models/Granades/grenadebox_model");
                // The grenade box is built the same way as the health box: placed at (1, 1, 1),
                // scaled by 1, hidden, and with no BoundingBoxSize set.
                SceneEnv.FirstGrenadeBox = new GrenadeBox();
                SceneEnv.FirstGrenadeBox.body = new GameObject(ref GrenadeBoxModal, new Vector3(1f, 1f, 1f), BoundingBoxTypes.Sphere);
                SceneEnv.FirstGrenadeBox.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.FirstGrenadeBox.body.Scale = new Vector3(1f);
                SceneEnv.FirstGrenadeBox.World = Matrix.CreateRotationX(SceneEnv.FirstGrenadeBox.body.EulerRotation.X) * Matrix.CreateRotationY(SceneEnv.FirstGrenadeBox.body.EulerRotation.Y) * Matrix.CreateRotationZ(SceneEnv.FirstGrenadeBox.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.FirstGrenadeBox.body.Scale) * Matrix.CreateTranslation(SceneEnv.FirstGrenadeBox.body.Position);
                LoadEffect(SceneEnv.FirstGrenadeBox.body.Model, ref SceneEnv.FirstGrenadeBox.World, ref SceneEnv.FirstGrenadeBox.sceneObject);

                SceneEnv.FirstGrenadeBox.sceneObject.Visibility = ObjectVisibility.None;
                // This loads the same grenade_box asset the health box used first. Both fields
                // share one cached Texture2D until the health box texture is replaced later in
                // this method.
                SceneEnv.FirstGrenadeBox.grenadeBoxTexture = Engine.Content.Load<Texture2D>(@"Content/Textures/grenade_box");
                SceneEnv.FirstGrenadeBox.IsAlive = false;


                // The box starts with GrenadeOffOn, IsAlive and IsPickedUp false. Its two
                // CheckTime timers are created here so they are non-null from the start.
                SceneEnv.GrenadeOffOn = false;
                SceneEnv.FirstGrenadeBox.IsPickedUp = false;
                SceneEnv.FirstGrenadeBox.ChkGrenadeBoxShowTime = new CheckTime();
                SceneEnv.FirstGrenadeBox.ChkGBtimeIsUp = new CheckTime();


                #endregion
                // Each particle system is created with this game and then set up through
                // AutoInitialize, using the game's Content manager and the engine's SpriteBatch.
                SceneEnv.FlashParticleSystem = new ExplosionFlashParticleSystem(this);
                // The flash, debris, snow and smoke systems all pass Engine.GraphicsDevice as the
                // device.
                SceneEnv.FlashParticleSystem.AutoInitialize(Engine.GraphicsDevice, Content, Engine.SpriteBatch);



                SceneEnv.DebrisParticleSystem = new ExplosionDebrisParticleSystem(this);
                SceneEnv.DebrisParticleSystem.AutoInitialize(Engine.GraphicsDevice, Content, Engine.SpriteBatch);



                SceneEnv.SnowParticleSystem = new SnowParticleSystem(this);
                SceneEnv.SnowParticleSystem.AutoInitialize(Engine.GraphicsDevice, Content, Engine.SpriteBatch);



                SceneEnv.SmokeParticleSystem = new SmokeParticleSystem(this);
                SceneEnv.SmokeParticleSystem.AutoInitialize(Engine.GraphicsDevice, Content, Engine.SpriteBatch);


                SceneEnv.mcExplosionParticleSystem = new ExplosionParticleSystem(this);
                // This system passes the Game's own GraphicsDevice instead of
                // Engine.GraphicsDevice. Its colour and particle size are set only after
                // AutoInitialize has run.
                SceneEnv.mcExplosionParticleSystem.AutoInitialize(GraphicsDevice, Content, Engine.SpriteBatch);
                SceneEnv.mcExplosionParticleSystem.ExplosionColor = Color.Beige;
                SceneEnv.mcExplosionParticleSystem.ExplosionParticleSize = 1;

                #region Loading Zoomin Guns

                //-----Propellg ZoomInPistol---//
                SceneEnv.propPistol = new Gun();
                // Five zoom-in props mirror the player's guns using separate zoomin models. Each
                // is scaled by 1.4, has no quarter-turn rotation and uses soundName missile.
                Model Propgun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_pistol_zoomin");
                SceneEnv.propPistol.body = new GameObject(ref Propgun, Vector3.Zero, BoundingBoxTypes.Sphere);
                SceneEnv.propPistol.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.propPistol.body.IsDisposable = false;
                SceneEnv.propPistol.body.Scale = new Vector3(1.4f);
                SceneEnv.propPistol.inverseWorld = true;
                SceneEnv.propPistol.soundName = "missile";
                SceneEnv.propPistol.World = Matrix.CreateRotationY(SceneEnv.propPistol.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.propPistol.body.EulerRotation.X) * Matrix.CreateRotationZ(SceneEnv.propPistol.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.propPistol.body.Scale) * Matrix.CreateTranslation(SceneEnv.propPistol.body.Position);
                LoadEffect(SceneEnv.propPistol.body.Model, ref SceneEnv.propPistol.World, ref SceneEnv.propPistol.sceneObject);
                // Instead of None, each prop gets the OnlyTransparency, OnlyReflections and
                // OnlyRenderBuffers flags combined, so its visibility differs from the None used
                // for most other objects.
                SceneEnv.propPistol.sceneObject.Visibility = ObjectVisibility.OnlyTransparency | ObjectVisibility.OnlyReflections | ObjectVisibility.OnlyRenderBuffers;


                //-----Propellg ZoomInUGI---//
                SceneEnv.propUGI = new Gun();
                Model PropUGIgun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_ugigun_zoomin");
                SceneEnv.propUGI.body = new GameObject(ref PropUGIgun, Vector3.Zero, BoundingBoxTypes.Sphere);
                SceneEnv.propUGI.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.propUGI.body.IsDisposable = false;
                SceneEnv.propUGI.body.Scale = new Vector3(1.4f);
                SceneEnv.propUGI.inverseWorld = true;
                SceneEnv.propUGI.soundName = "missile";
                SceneEnv.propUGI.World = Matrix.CreateRotationY(SceneEnv.propUGI.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.propUGI.body.EulerRotation.X) *
                Matrix.CreateRotationZ(SceneEnv.propUGI.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.propUGI.body.Scale) * Matrix.CreateTranslation(SceneEnv.propUGI.body.Position);
                LoadEffect(SceneEnv.propUGI.body.Model, ref SceneEnv.propUGI.World, ref SceneEnv.propUGI.sceneObject);
                SceneEnv.propUGI.sceneObject.Visibility = ObjectVisibility.OnlyTransparency | ObjectVisibility.OnlyReflections | ObjectVisibility.OnlyRenderBuffers;


                //-----Propellg ZoomIn Machine Gun ---//
                SceneEnv.propMachineGun = new Gun();
                Model propMCGun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_mashinegun3_zoomin_v002");
                SceneEnv.propMachineGun.body = new GameObject(ref propMCGun, Vector3.Zero, BoundingBoxTypes.Sphere);
                SceneEnv.propMachineGun.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.propMachineGun.body.IsDisposable = false;
                SceneEnv.propMachineGun.body.Scale = new Vector3(1.4f);
                SceneEnv.propMachineGun.inverseWorld = true;
                SceneEnv.propMachineGun.soundName = "missile";
                SceneEnv.propMachineGun.World = Matrix.CreateRotationY(SceneEnv.propMachineGun.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.propMachineGun.body.EulerRotation.X) *
                Matrix.CreateRotationZ(SceneEnv.propMachineGun.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.propMachineGun.body.Scale) * Matrix.CreateTranslation(SceneEnv.propMachineGun.body.Position);
                LoadEffect(SceneEnv.propMachineGun.body.Model, ref SceneEnv.propMachineGun.World, ref SceneEnv.propMachineGun.sceneObject);
                SceneEnv.propMachineGun.sceneObject.Visibility = ObjectVisibility.OnlyTransparency | ObjectVisibility.OnlyReflections | ObjectVisibility.OnlyRenderBuffers;




                //-----Propellg ZoomIn Laser Gun ---//
                SceneEnv.propLaserGun = new Gun();
                Model propLaserGun = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_lasergun_zoomin");
                SceneEnv.propLaserGun.body = new GameObject(ref propLaserGun, Vector3.Zero, BoundingBoxTypes.Sphere);
                SceneEnv.propLaserGun.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.propLaserGun.body.IsDisposable = false;
                SceneEnv.propLaserGun.body.Scale = new Vector3(1.4f);
                SceneEnv.propLaserGun.inverseWorld = true;
                SceneEnv.propLaserGun.soundName = "missile";
                SceneEnv.propLaserGun.World = Matrix.CreateRotationY(SceneEnv.propLaserGun.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.propLaserGun.body.EulerRotation.X) *
                Matrix.CreateRotationZ(SceneEnv.propLaserGun.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.propLaserGun.body.Scale) * Matrix.CreateTranslation(SceneEnv.propLaserGun.body.Position);
                LoadEffect(SceneEnv.propLaserGun.body.Model, ref SceneEnv.propLaserGun.World, ref SceneEnv.propLaserGun.sceneObject);
                SceneEnv.propLaserGun.sceneObject.Visibility = ObjectVisibility.OnlyTransparency | ObjectVisibility.OnlyReflections | ObjectVisibility.OnlyRenderBuffers;




                //-----Propellg ZoomIn Missile Gun ---//
                SceneEnv.propMissileLancher = new Gun();
                Model propMissileLancher = Engine.Content.Load<Model>(@"Content/aa_weapons/aa_rocket_lancher_zoomin");
                SceneEnv.propMissileLancher.body = new GameObject(ref propMissileLancher, Vector3.Zero, BoundingBoxTypes.Sphere);
                SceneEnv.propMissileLancher.body.SetBoundaryPoints(minPos, maxPos);
                SceneEnv.propMissileLancher.body.IsDisposable = false;
                SceneEnv.propMissileLancher.body.Scale = new Vector3(1.4f);
                SceneEnv.propMissileLancher.inverseWorld = true;
                SceneEnv.propMissileLancher.soundName = "missile";
                SceneEnv.propMissileLancher.World = Matrix.CreateRotationY(SceneEnv.propMissileLancher.body.EulerRotation.Y) * Matrix.CreateRotationX(SceneEnv.propMissileLancher.body.EulerRotation.X) *
                Matrix.CreateRotationZ(SceneEnv.propMissileLancher.body.EulerRotation.Z) * Matrix.CreateScale(SceneEnv.propMissileLancher.body.Scale) * Matrix.CreateTranslation(SceneEnv.propMissileLancher.body.Position);
                LoadEffect(SceneEnv.propMissileLancher.body.Model, ref SceneEnv.propMissileLancher.World, ref SceneEnv.propMissileLancher.sceneObject);
                SceneEnv.propMissileLancher.sceneObject.Visibility = ObjectVisibility.OnlyTransparency | ObjectVisibility.OnlyReflections | ObjectVisibility.OnlyRenderBuffers;
                #endregion
                #region Loading Textures
                SceneEnv.GrenadeTex = Engine.Content.Load<Texture2D>(@"Content/Textures/grenade");
                // This overwrites the grenade_box texture assigned when the health box was built,
                // so healthtexture1 is what remains once LoadAssets returns.
                SceneEnv.FirstHealthBox.healthboxTexture = Engine.Content.Load<Texture2D>(@"Content/Models/HealthBox/healthtexture1");

                SceneEnv.ZoomTex1 = Engine.Content.Load<Texture2D>(@"Content/Textures/zoom_out_tex");
                SceneEnv.ZoomTex2 = Engine.Content.Load<Texture2D>(@"Content/Textures/zoom_in_tex");

                SceneEnv.ControlsTex1 = Engine.Content.Load<Texture2D>(@"Content/Textures/RT_both");
                SceneEnv.ControlsTex2 = Engine.Content.Load<Texture2D>(@"Content/Textures/RT_side");

                SceneEnv.TasksTex = Engine.Content.Load<Texture2D>(@"Content/Textures/task_list");

                SceneEnv.healthBorderTex = Engine.Content.Load<Texture2D>(@"Content/Textures/healthtex_border");

                Levelendscreen = Engine.Content.Load<Texture2D>(@"Content/aa_buttons/aa_aliengame_menuscreen");
                // Levelendscreen and introScreenTex load the same asset name, so through
                // ContentManager's cache both hold the same Texture2D.
                introScreenTex = Engine.Content.Load<Texture2D>(@"Content/aa_buttons/aa_aliengame_menuscreen");
                buttonTexture_X = Engine.Content.Load<Texture2D>(@"Content/Buttons/X");


                // PositionArrows is called after lstarrow has all 12 arrows, near the end of
                // loading.
                PositionArrows();


                #endregion
                // avatarProp starts out as the pistol. Its scene object is set to None again, the
                // same state it already had once the pistol was built.
                SceneEnv.avatarProp = player.pistol;
                SceneEnv.avatarProp.sceneObject.Visibility = ObjectVisibility.None;

                #endregion

        }
    }
}
