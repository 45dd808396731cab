/*
 * Drives the game in Adventure mode with scripted gamepad and keyboard input and checks the states
 * and game variables that result. Each [Fact] hands an iterator method to GameRun.Play. The
 * scripts yield nested step sequences (ToIntro, IntoPlay, MeetObjectives, NextLevel), taps, frame
 * counts and boolean conditions that the run waits on, and they assert between those steps.
 * Private game fields are read through run.Field by name. Static members of SceneEnv and Player
 * are both read and written directly, so a situation such as a position, health or a counter can
 * be set up without playing it out. The helpers expect this order: start screen, menu, intro, map,
 * objectives, play.
 */
using System;
using System.Collections.Generic;
using GameTemplateUpdated;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Xunit;
using YEngine;

namespace AlienHideout.Tests
{
    public class AdventureTests
    {
        /// <summary>Start screen -> main menu -> Play Game -> Adventure: the intro text.</summary>
        static IEnumerable<object> ToIntro(GameRun run)
        {
            // Every script begins from a fresh start screen, so ToIntro expects this state first.
            yield return run.InState("StartScreen");
            yield return run.Tap(Buttons.Start);
            // The menu system is fetched once the Start tap has been seen. Its screens are checked
            // by index: the first A moves from MenuScreens[0] to MenuScreens[12], and the second A
            // reaches the intro.
            MenuSystem menus = run.Field<LevelManager>("levelManager").MenuSystem;
            // Both conditions are needed, because run.State must also have become "Menu" and not
            // merely the active screen.
            yield return () => menus.ActiveScreen == menus.MenuScreens[0] && run.State == "Menu";
            yield return run.Tap(Buttons.A);
            yield return () => menus.ActiveScreen == menus.MenuScreens[12];
            yield return run.Tap(Buttons.A);
            yield return run.InState("IntroScreen");
        }

        /// <summary>Intro -> A -> into play: the map, its objectives, the transition.</summary>
        static IEnumerable<object> IntoPlay(GameRun run, bool fromIntro = true)
        {
            // Pass false after a level end, where the map (MiniGame) has already been left and
            // leads straight to the objectives.
            if (fromIntro)
                yield return run.Tap(Buttons.A);
            yield return run.InState("ObjectiveScreen");
            yield return run.Tap(Buttons.A);
            yield return run.InState("Run");
        }

        /// <summary>Intro text, A, the map (the mark walks to the target, ting), objectives, transition, play.</summary>
        [Fact]
        public void IntroMapObjectivesAndTransitionLeadToPlay()
        {
            GameRun.Play(IntroMapScript);
        }

        IEnumerable<object> IntroMapScript(GameRun run)
        {
            yield return ToIntro(run);
            // The first target point is read before A is tapped, while the map's mark has not yet
            // started moving.
            Vector2 target = run.Field<List<Vector2>>("lstTargetpoints")[0];
            yield return run.Tap(Buttons.A);
            yield return run.InState("MiniGame");
            // This is the starting distance of the mark from the target. After 30 frames it must
            // have shrunk by more than 20 units.
            float start = Vector2.Distance(run.Field<Vector2>("CharacterblinkPos"), target);
            yield return run.Frames(30);
            Assert.True(Vector2.Distance(run.Field<Vector2>("CharacterblinkPos"), target) < start - 20);
            yield return run.InState("ObjectiveScreen");
            // By the time the objectives appear, the mark is within 1 unit of the target, the last
            // sound was the ting, and the map has raised currentLevel from 0 to 1.
            Assert.True(Vector2.Distance(run.Field<Vector2>("CharacterblinkPos"), target) <= 1);
            Assert.Equal("ting_sound_2", Engine.GameSound.SoundName);
            Assert.Equal(1, SceneEnv.currentLevel);
            yield return run.Tap(Buttons.A);
            yield return run.InState("StartTransition");
            yield return run.InState("Run");
            // After the start transition, the mini base model is visible.
            Assert.NotEqual(ObjectVisibility.None, SceneEnv.minBase.sceneObject.Visibility);
        }

        /// <summary>Stick moves and turns, Up pitches, X zooms, DPad switches guns, trigger fires (the bullet model), U throws one grenade a press.</summary>
        [Fact]
        public void PlayerMovesTurnsZoomsSwitchesFiresAndThrows()
        {
            GameRun.Play(ControlsScript);
        }

        IEnumerable<object> ControlsScript(GameRun run)
        {
            yield return ToIntro(run);
            yield return IntoPlay(run);
            Player player = SceneEnv.player;
            // The current gun's body position serves as the player's position throughout these
            // scripts.
            Vector3 start = player.currentGun.body.Position;
            // Holding the stick fully forward for 20 frames must carry the player more than 5
            // units toward negative Z.
            run.Pad.SetLeftStick(new Vector2(0, 1));
            yield return run.Frames(20);
            run.Pad.SetLeftStick(Vector2.Zero);
            Assert.True(player.currentGun.body.Position.Z < start.Z - 5);
            run.Pad.SetRightStick(new Vector2(1, 0));
            yield return run.Frames(10);
            run.Pad.SetRightStick(Vector2.Zero);
            // Pushing the right stick to the right turns the player so that rotation.Y goes
            // negative.
            Assert.True(player.rotation.Y < 0);
            float pitch = player.rotation.X;
            // The Up key, held for 10 frames, raises the pitch (rotation.X).
            run.Key(Keys.Up, true);
            yield return run.Frames(10);
            run.Key(Keys.Up, false);
            Assert.True(player.rotation.X > pitch);
            // X toggles fpsCamOn: the first tap turns it on and the second turns it off.
            yield return run.Tap(Buttons.X);
            Assert.True(player.fpsCamOn);
            yield return run.Tap(Buttons.X);
            Assert.False(player.fpsCamOn);

            // a second gun, bought as the shop buys it
            Player.lstMachineItem[1].IsBought = true;
            // The gun is both flagged as bought and added to the available weapons. After that,
            // DPadRight selects the UGI and DPadLeft goes back to the pistol.
            Player.lstAvailableWeapons.Add(Player.lstMachineItem[1]);
            yield return run.Tap(Buttons.DPadRight);
            Assert.Same(player.UGI, player.currentGun);
            yield return run.Tap(Buttons.DPadLeft);
            Assert.Same(player.pistol, player.currentGun);

            yield return run.Tap(Buttons.RightTrigger);
            // A single trigger tap activates at least one pistol bullet.
            Assert.Contains(player.pistol.lstbullet, b => b.isActive);
            // The pistol and laser gun bullets must share one Model object; Assert.Same checks
            // reference identity.
            Assert.Same(player.pistol.lstbullet[0].body.Model, player.laserGun.lstbullet[0].body.Model);

            // no grenade before the box; the grenade box where the player stands
            yield return run.Type(Keys.U);
            Assert.DoesNotContain(Player.lstgrenade, g => g.state == BulletModelState.Moving);
            // The box is moved onto the player and revived. Within 2 frames the pickup must give 5
            // grenades.
            SceneEnv.FirstGrenadeBox.body.Position = player.currentGun.body.Position;
            SceneEnv.FirstGrenadeBox.IsAlive = true;
            yield return run.Frames(2);
            Assert.Equal(5, SceneEnv.NoGrenadesLeft);
            // LeftTrigger throws one grenade (5 to 4), and that grenade is then Moving.
            yield return run.Tap(Buttons.LeftTrigger);
            Assert.Equal(4, SceneEnv.NoGrenadesLeft);
            Assert.Contains(Player.lstgrenade, g => g.state == BulletModelState.Moving);
            // The script waits until no grenade is in flight, so the next check counts only the
            // throw that follows.
            yield return () => !Player.lstgrenade.Exists(g => g.state == BulletModelState.Moving);

            // U held for several frames throws one grenade
            yield return run.Type(Keys.U, 10);
            // U held for 10 frames still takes just one grenade, 4 to 3.
            Assert.Equal(3, SceneEnv.NoGrenadesLeft);
        }

        /// <summary>Aliens, UFOs and crop machines act; bullets and grenades kill them; boxes, scanner.</summary>
        [Fact]
        public void EnemiesActAndBulletsGrenadesAndBoxesWork()
        {
            // Play is given true here, as in the full game test. The trial test, which omits it,
            // expects the game to stop before level three.
            GameRun.Play(EnemiesScript, true);
        }

        IEnumerable<object> EnemiesScript(GameRun run)
        {
            yield return ToIntro(run);
            // The map adds one to currentLevel, so setting it to 4 here makes play start at level
            // 5.
            SceneEnv.currentLevel = 4; // the map leads to level 5: aliens, UFOs, crop machines, body scanner
            yield return IntoPlay(run);
            Assert.Equal(5, SceneEnv.currentLevel);
            Player player = SceneEnv.player;
            // The point ahead is 30 units toward negative Z. Targets moved there are expected to
            // be hit by a trigger tap.
            Vector3 me = player.currentGun.body.Position, ahead = me + new Vector3(0, 0, -30);
            // The alien used below is one that has started walking.
            yield return () => SceneEnv.lstAliens.Exists(a => a.state == AlienState.Walk);
            Alien alien = SceneEnv.lstAliens.Find(a => a.state == AlienState.Walk);
            UFO ufo = SceneEnv.lstufo[0];
            CropMachine machine = SceneEnv.lstCropMachines[0];
            // These are starting distances. After 30 frames the alien, the first UFO and the first
            // crop machine must each be closer.
            float alienFar = Vector3.Distance(alien.body.position, me), ufoFar = Vector3.Distance(ufo.body.Position, me);
            float machineFar = Vector3.Distance(machine.body.position, me);
            yield return run.Frames(30);
            Assert.True(Vector3.Distance(alien.body.position, me) < alienFar);
            Assert.True(Vector3.Distance(ufo.body.Position, me) < ufoFar);
            Assert.True(Vector3.Distance(machine.body.position, me) < machineFar);

            // a bullet kills an alien: count, score, money, pop-up
            alien.body.position = ahead;
            yield return run.Tap(Buttons.RightTrigger);
            yield return () => SceneEnv.NoofAliensShot == 1;
            // From a fresh game, one alien gives both 50 points and 50 money.
            Assert.Equal(50, SceneEnv.Score);
            Assert.Equal(50, Player.MoneyLeft);
            Assert.True(SceneEnv.showScore);

            // bullets burn a UFO: it crashes, +500; in stealth mode +1000
            ufo.body.Position = ahead;
            // Ypos and Health are set so that one trigger tap is expected to bring this UFO down.
            // The score then rises from 50 to 550.
            ufo.Ypos = 2;
            ufo.Health = 4;
            yield return run.Tap(Buttons.RightTrigger);
            yield return () => ufo.IsUFOBurned;
            yield return () => SceneEnv.Score == 550;
            Assert.Equal(1, SceneEnv.totalUFOsKilled);
            // The second UFO is moved 20 units ahead, and the script waits until it has an active
            // bullet.
            SceneEnv.lstufo[1].body.Position = me + new Vector3(0, 0, -20);
            yield return () => SceneEnv.lstufo[1].lstbullet.Exists(b => b.isActive);
            // Setting the flag must put the UFO into stealth. The kill then adds 1000, so 550
            // becomes 1550.
            SceneEnv.UFOsInStealthMode = true;
            yield return () => SceneEnv.lstufo[1].IsInStealth;
            SceneEnv.lstufo[1].body.Position = ahead;
            SceneEnv.lstufo[1].Ypos = 2;
            SceneEnv.lstufo[1].Health = 4;
            yield return run.Tap(Buttons.RightTrigger);
            yield return () => SceneEnv.Score == 1550;

            // bullets wear a crop machine down; a grenade blasts it
            machine.body.position = ahead;
            yield return run.Tap(Buttons.RightTrigger);
            // One tap's bullets must leave the machine at exactly 75 health.
            yield return () => machine.Health == 75;
            // Only one grenade is given. The machine is placed 42 units ahead so that the throw
            // reaches it.
            SceneEnv.NoGrenadesLeft = 1;
            machine.body.position = me + new Vector3(0, 0, -42);
            yield return run.Tap(Buttons.LeftTrigger);
            yield return () => SceneEnv.totalCCMSKilled == 1;

            // the health box below 50 health; the body scanner, walked into
            Player.Health = 40;
            // Health of 40 is below 50, which makes the health box appear. Standing on its X and Z
            // at height 0 restores health to 100.
            yield return () => SceneEnv.HealthBoxOn;
            player.currentGun.body.Position = new Vector3(SceneEnv.FirstHealthBox.body.Position.X, 0, SceneEnv.FirstHealthBox.body.Position.Z);
            yield return () => Player.Health == 100;
            // Walking into the body scanner sets AMEcollected.
            player.currentGun.body.Position = SceneEnv.medicalEquipment.body.Position;
            yield return () => SceneEnv.AMEcollected;
        }

        /// <summary>O (keys) or Y shows the objectives during play, Y returns to it.</summary>
        [Fact]
        public void ObjectivesShowDuringPlay()
        {
            GameRun.Play(ObjectivesScript);
        }

        /// <summary>
        /// The keyboard O and the gamepad Y both open the objectives and set isPausedForObjectives.
        /// Y toggles between the objectives and play.
        /// </summary>
        IEnumerable<object> ObjectivesScript(GameRun run)
        {
            yield return ToIntro(run);
            yield return IntoPlay(run);
            yield return run.Type(Keys.O);
            yield return run.InState("ObjectiveScreen");
            Assert.True(run.Field<bool>("isPausedForObjectives"));
            yield return run.Tap(Buttons.Y);
            yield return run.InState("Run");
            yield return run.Tap(Buttons.Y);
            yield return run.InState("ObjectiveScreen");
            yield return run.Tap(Buttons.Y);
            yield return run.InState("Run");
        }

        /// <summary>
        /// Meets the level's objectives as LevelEndedOrnot reads them: aliens shot, base bombed, UFOs and robots
        /// counted down, and the player walks into the scientist or the body scanner of the level.
        /// </summary>
        static IEnumerable<object> MeetObjectives(GameRun run)
        {
            int level = SceneEnv.currentLevel;
            // Each counter is set to its target for the current level, using levelUFOsMax and
            // levelCCMSMax indexed by currentLevel.
            SceneEnv.NoofAliensShot = SceneEnv.totalAlientobeShot;
            SceneEnv.MiniBaseDestroyed = true;
            SceneEnv.totalUFOsKilled = SceneEnv.levelUFOsMax[level];
            SceneEnv.totalCCMSKilled = SceneEnv.levelCCMSMax[level];
            // The loop does not yield, so no frame passes inside it. If more than one of the three
            // objects is visible, the player ends up on the last visible one in this order.
            foreach (SunburnObject o in new[] { SceneEnv.scientist1, SceneEnv.scientist2, SceneEnv.medicalEquipment })
            {
                if (o.sceneObject.Visibility != ObjectVisibility.None)
                    SceneEnv.player.currentGun.body.Position = o.body.Position;
            }
            // Meeting the objectives leads to the end transition.
            yield return run.InState("EndTransition");
        }

        /// <summary>Objectives met -> level end screen -> A -> map -> the next level's objectives -> play.</summary>
        static IEnumerable<object> NextLevel(GameRun run)
        {
            // The level is read before the objectives are met. It chooses the expected text:
            // "Ready for more?" below 12 and "Congratulations!!!" at 12.
            int level = SceneEnv.currentLevel;
            yield return MeetObjectives(run);
            yield return run.InState("LevelEndScreen");
            Assert.Equal(level < 12 ? "Ready for more?" : "Congratulations!!!", run.Field<string>("levelEndScreenText"));
            yield return run.Tap(Buttons.A);
            // Only below level 12 does A lead to the map and then the next level. For example,
            // level 1 gives MiniGame, then objectives, then currentLevel 2. At level 12 the caller
            // checks what follows.
            if (level < 12)
            {
                yield return run.InState("MiniGame");
                yield return IntoPlay(run, false);
                Assert.Equal(level + 1, SceneEnv.currentLevel);
            }
        }

        /// <summary>The aliens shot that the high scores hold for this player in Adventure mode.</summary>
        static int AliensRecorded(GameRun run)
        {
            // This scans the shared high score table for the first entry with this player's name
            // and the Adventure theme, and returns its Score value. It returns 0 if no entry
            // matches.
            HighScoreData scores = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");
            string name = run.Field<LevelManager>("levelManager").MenuSystem.PlayerName;
            for (int i = 0; i < scores.Count; i++)
            {
                if (scores.PlayerName[i] == name && scores.GameThemes[i] == "Adventure")
                    return scores.Score[i];
            }
            return 0;
        }

        /// <summary>Objectives met, score data kept, "Ready for more?", A, the map, level 2; dying: "Try Again?".</summary>
        [Fact]
        public void LevelEndLeadsToNextLevelAndDeathToTryAgain()
        {
            GameRun.Play(LevelEndScript);
        }

        IEnumerable<object> LevelEndScript(GameRun run)
        {
            yield return ToIntro(run);
            yield return IntoPlay(run);
            // Score and money are both set to 300 before the level ends, so the next level starts
            // from that figure.
            SceneEnv.Score = Player.MoneyLeft = 300;
            int recorded = AliensRecorded(run);
            yield return NextLevel(run);
            // Finishing level 1 must raise this player's Adventure entry by 20.
            Assert.Equal(recorded + 20, AliensRecorded(run));

            // level 2 began with 300 points and no grenades: gains both, then dies
            yield return run.Frames(5);
            // Level 2 starts with no grenades. The box gives 5, and one alien moved ahead and shot
            // raises the score from 300 to 350.
            SceneEnv.FirstGrenadeBox.body.Position = SceneEnv.player.currentGun.body.Position;
            SceneEnv.FirstGrenadeBox.IsAlive = true;
            SceneEnv.lstAliens.Find(a => a.state == AlienState.Walk || a.state == AlienState.Attack).body.position = SceneEnv.player.currentGun.body.Position + new Vector3(0, 0, -30);
            yield return run.Tap(Buttons.RightTrigger);
            yield return () => SceneEnv.Score == 350 && SceneEnv.NoGrenadesLeft == 5;
            // Zero health ends the level with "Try Again?".
            Player.Health = 0;
            yield return run.InState("LevelEndScreen");
            Assert.Equal("Try Again?", run.Field<string>("levelEndScreenText"));
            yield return run.Tap(Buttons.A);
            // Retrying skips the map, so it goes straight to the objectives. Level 2 restarts with
            // the values it began with: score 300, no grenades and full health, not the 350 and 5
            // gained since.
            yield return IntoPlay(run, false);
            Assert.Equal(2, SceneEnv.currentLevel);
            Assert.Equal(300, SceneEnv.Score);
            Assert.Equal(0, SceneEnv.NoGrenadesLeft);
            Assert.Equal(100, Player.Health);
        }

        /// <summary>In trial mode reaching level 3 shows "Trial period expired" and returns to the menu.</summary>
        [Fact]
        public void TrialEndsBeforeLevelThree()
        {
            GameRun.Play(TrialScript);
        }

        IEnumerable<object> TrialScript(GameRun run)
        {
            yield return ToIntro(run);
            yield return IntoPlay(run);
            // Level 1 ends normally. Level 2's objectives are then met by hand, because NextLevel
            // would expect the map.
            yield return NextLevel(run);
            yield return MeetObjectives(run);
            yield return run.InState("LevelEndScreen");
            yield return run.Tap(Buttons.A);
            // currentLevel reaches 3 first. The game then returns to the start screen, resets the
            // level to 0 and shows MenuScreens[10].
            yield return () => SceneEnv.currentLevel == 3;
            yield return () => run.State == "StartScreen" && SceneEnv.currentLevel == 0;
            LevelManager levelManager = run.Field<LevelManager>("levelManager");
            Assert.Same(levelManager.MenuSystem.MenuScreens[10], levelManager.MenuSystem.ActiveScreen);
        }

        /// <summary>In full mode: levels 1 to 12, then "Congratulations!!!" and back to the menu.</summary>
        [Fact]
        public void FullGameGoesToTwelveThenCongratulations()
        {
            GameRun.Play(FullGameScript, true);
        }

        IEnumerable<object> FullGameScript(GameRun run)
        {
            yield return ToIntro(run);
            yield return IntoPlay(run);
            // There are twelve level ends. Levels 1 to 11 each lead to the next; the twelfth shows
            // "Congratulations!!!" and skips the map.
            for (int level = 1; level <= 12; level++)
                yield return NextLevel(run);
            yield return run.InState("StartScreen");
            LevelManager levelManager = run.Field<LevelManager>("levelManager");
            Assert.Same(levelManager.MenuSystem.MenuScreens[10], levelManager.MenuSystem.ActiveScreen);
            Assert.Equal(0, SceneEnv.currentLevel);
        }
    }
}
