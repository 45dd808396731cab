/*
 * Plays the real game through GameRun scripts. Each fact hands GameRun.Play an iterator whose
 * yields are conditions or nested step lists, and the asserts between yields run inside the game's
 * own update loop once the step before them has held. Helpers reach the menu system through the
 * game's private levelManager field and identify screens by their index in MenuScreens. Input
 * arrives through the virtual pad (Tap) or SDL key events (Type), and each input waits until the
 * game has seen the press and the release. Many checks read statics of LevelManager, SceneEnv,
 * Engine and Player, which GameRun.Play restores before each game.
 */
using System;
using System.Collections.Generic;
using GameTemplateUpdated;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using YEngine;

namespace AlienHideout.Tests
{
    /// <summary>Start, menus, settings, trial lock, pause and exit, played with keys and pad.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Looked up again at each call, so it always reads the menu system of the game now
        /// running.
        /// </summary>
        static MenuSystem Menus(GameRun run) { return run.Field<LevelManager>("levelManager").MenuSystem; }

        static MenuScreen Screen(GameRun run, int index) { return Menus(run).MenuScreens[index]; }

        /// <summary>
        /// Evaluated each frame as a step, with both sides fetched afresh; it holds only once the
        /// menu system has switched its active screen.
        /// </summary>
        static Func<bool> Shows(GameRun run, int index) { return () => Menus(run).ActiveScreen == Screen(run, index); }

        /// <summary>From the start screen to the main menu with Start.</summary>
        static IEnumerable<object> ToMainMenu(GameRun run)
        {
            yield return run.InState("StartScreen");
            yield return run.Tap(Buttons.Start);
            yield return run.InState("Menu");
        }

        /// <summary>Start/A -> storage prompt answered -> main menu with a random avatar (nobody signed in).</summary>
        [Fact]
        public void StartScreenAsksForStorageThenOpensMainMenu()
        {
            // fullGame is left false, so this game runs in trial mode.
            GameRun.Play(run => Start(run));
        }

        IEnumerable<object> Start(GameRun run)
        {
            yield return run.InState("StartScreen");
            yield return run.Tap(Buttons.A);
            yield return run.InState("Menu");
            // A yes here shows that the storage prompt was answered on the way to the menu.
            Assert.Equal(DecisionState.yes, LevelManager.decisionState);
            Assert.NotNull(SceneEnv.avatarObject);
            Assert.Same(Screen(run, 0), Menus(run).ActiveScreen);
        }

        /// <summary>Every main-menu target opens and Back returns; selection moves (and wraps) on keys and pad with the sound.</summary>
        [Fact]
        public void MainMenuTargetsOpenAndBackReturns()
        {
            GameRun.Play(run => Navigate(run));
        }

        IEnumerable<object> Navigate(GameRun run)
        {
            yield return ToMainMenu(run);
            MenuScreen main = Screen(run, 0);
            // Clearing the name makes the next assertion prove that the key press itself played
            // the selection sound.
            Engine.GameSound.SoundName = null;
            yield return run.Type(Keys.Up);
            // Up from the first item wraps to the last: with five items, selectedItem goes from 0
            // to 4.
            Assert.Equal(main.itemList.Count - 1, main.selectedItem);
            Assert.Equal("selection", Engine.GameSound.SoundName);
            yield return run.Tap(Buttons.DPadDown);
            // Down from the last item wraps back to 0.
            Assert.Equal(0, main.selectedItem);
            // Play Game -> modes [12]; Options [2]; Credits [3]; Hall of Fame [13]
            int[] targets = { 12, 2, 3, 13 };
            // Each round opens the selected item, waits for its screen, goes back with B and moves
            // one down. Round i therefore opens main item i, so targets must stay in menu order.
            for (int i = 0; i < targets.Length; i++)
            {
                yield return run.Type(Keys.Enter);
                yield return Shows(run, targets[i]);
                yield return run.Tap(Buttons.B);
                yield return Shows(run, 0);
                yield return run.Type(Keys.Down);
            }
            // Options: How to Play [4] -> Next [9] -> Back [4] -> Back [2]; Controls [5] (Settings [7]: below)
            main.selectedItem = 1;
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.A);
            yield return Shows(run, 4);
            yield return run.Tap(Buttons.A);
            yield return Shows(run, 9);
            yield return run.Type(Keys.Escape);
            yield return Shows(run, 4);
            yield return run.Tap(Buttons.Back);
            yield return Shows(run, 2);
            yield return run.Type(Keys.S);
            yield return run.Tap(Buttons.A);
            // After S, A must land on Controls [5].
            yield return Shows(run, 5);
            yield return run.Tap(Buttons.B);
            yield return Shows(run, 2);
        }

        /// <summary>Each setting changes what it names, and the screen shows it when opened again.</summary>
        [Fact]
        public void SettingsChangeWhatTheyNameAndShowItAgain()
        {
            GameRun.Play(run => Settings(run));
        }

        IEnumerable<object> Settings(GameRun run)
        {
            yield return ToMainMenu(run);
            // The music must be playing first, so that switching it off can be seen as Stopped.
            yield return () => MediaPlayer.State == MediaState.Playing;
            MenuScreen settings = Screen(run, 7);
            // Preselecting Options and its third item lets the two A taps open Settings [7]
            // directly.
            Screen(run, 0).selectedItem = 1;
            Screen(run, 2).selectedItem = 2;
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.A);
            yield return Shows(run, 7);
            float music = MediaPlayer.Volume;

            yield return run.Type(Keys.Right);
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.DPadLeft);
            // Left on item 1 lowers the music volume by one step of 0.1, compared to three
            // decimals.
            Assert.Equal(music - 0.1f, MediaPlayer.Volume, 3);
            yield return run.Type(Keys.Down);
            yield return run.Type(Keys.Enter);
            Assert.Equal(0f, SoundEffect.MasterVolume);
            yield return run.Type(Keys.Down);
            // Left on item 3 lowers the effects volume while effects are off, so MasterVolume
            // stays 0. Item 2 later switches effects back on at the lowered 0.9.
            yield return run.Type(Keys.Left);
            Assert.Equal(0f, SoundEffect.MasterVolume);
            yield return run.Type(Keys.Down);
            yield return run.Tap(Buttons.DPadRight);
            Assert.True(Engine.InvertY);

            // leave and open again: the combos still name what is set
            yield return run.Tap(Buttons.B);
            // A reopens Settings because the Options selection is still on its third item.
            yield return run.Tap(Buttons.A);
            yield return Shows(run, 7);
            // Items 0, 2 and 4 are the combos for music, effects and Invert Y.
            Assert.Equal("OFF", Choice(settings, 0));
            Assert.Equal("OFF", Choice(settings, 2));
            Assert.Equal("ON", Choice(settings, 4));

            // and back (MediaPlayer and SoundEffect outlive the game): music plays, effects at the lowered volume
            settings.selectedItem = 0;
            yield return run.Type(Keys.Left);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            settings.selectedItem = 2;
            yield return run.Type(Keys.Right);
            // 0.9 is 1 minus the step taken while effects were off.
            Assert.Equal(0.9f, SoundEffect.MasterVolume, 3);
            yield return run.Type(Keys.Down);
            yield return run.Type(Keys.Right);
            Assert.Equal(1f, SoundEffect.MasterVolume, 3);
            // Two Ups reach item 1 (music volume), and Right undoes the earlier 0.1 drop.
            yield return run.Type(Keys.Up);
            yield return run.Type(Keys.Up);
            yield return run.Type(Keys.Right);
            Assert.Equal(music, MediaPlayer.Volume, 3);
        }

        /// <summary>
        /// Returns the text of the option that the combo has selected.
        /// </summary>
        static string Choice(MenuScreen screen, int item)
        {
            MenuComboItem combo = screen.itemList[item].ComboItem;
            return combo.ComboItems[combo.selectedIndex].text;
        }

        /// <summary>Trial message, "Unlock FullGame" (stays trial), Wipeout locked; a switch to full mode lifts both.</summary>
        [Fact]
        public void TrialLocksAndFullModeUnlocks()
        {
            try
            {
                GameRun.Play(run => Trial(run));
            }
            finally
            {
                // The script switches trial mode off while the game runs, so it is set back here
                // whether or not the script fails.
                Guide.SimulateTrialMode = true;
            }
        }

        IEnumerable<object> Trial(GameRun run)
        {
            yield return ToMainMenu(run);
            MenuScreen main = Screen(run, 0);
            MenuScreen modes = Screen(run, 12);
            // The field name is read exactly as the game declares it.
            Assert.Equal("Trial mode doesn't save your game data", run.Field<string>("trailModeMsg"));
            Assert.Equal("Unlock FullGame", main.itemList[4].text);
            main.selectedItem = 4;
            yield return run.Tap(Buttons.A);
            Assert.True(Guide.IsTrialMode);
            Assert.Equal(5, main.itemList.Count);
            // Choosing the unlock entry leaves trial mode on and all five items in place, and the
            // menu stays where it was.
            Assert.Same(main, Menus(run).ActiveScreen);

            main.selectedItem = 0;
            yield return run.Tap(Buttons.A);
            yield return Shows(run, 12);
            yield return run.Tap(Buttons.DPadDown);
            // Item 1 of the mode screen is Wipeout. A on it must change neither the screen nor
            // StateOfGame.
            Assert.True(modes.itemList[1].isLocked);
            StateOfGame before = Engine.StateOfGame;
            yield return run.Tap(Buttons.A);
            Assert.Same(modes, Menus(run).ActiveScreen);
            Assert.Equal(before, Engine.StateOfGame);

            Guide.SimulateTrialMode = false;
            // Two frames give the game time to notice full mode. It lifts the lock and drops the
            // unlock item, leaving four items.
            yield return run.Frames(2);
            Assert.False(modes.itemList[1].isLocked);
            Assert.Equal(4, main.itemList.Count);
            Assert.Equal(string.Empty, run.Field<string>("trailModeMsg"));
            // A is held until loading starts and only then released. The checks that follow
            // confirm that the still-selected item 1 chose Wipeout.
            run.Pad.Press(Buttons.A);
            yield return () => Engine.StateOfGame == StateOfGame.Loading;
            run.Pad.Release(Buttons.A);
            Assert.Equal(MenuState.MODESELECTED, Menus(run).MenuState);
            Assert.Equal(LevelManager.LMGameTheme.wipeout, run.Field<LevelManager>("levelManager").GameThemeReturn);
        }

        /// <summary>Pause, Resume, Options and back, Invert Y in play, Back To Menu resetting the game.</summary>
        [Fact]
        public void PauseResumeOptionsAndBackToMenu()
        {
            GameRun.Play(run => Pause(run));
        }

        IEnumerable<object> Pause(GameRun run)
        {
            yield return ToMainMenu(run);
            // Play Game, then Adventure (item 0), which leads to the intro screen.
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.A);
            yield return run.InState("IntroScreen");
            // The intro and objective screens are tapped through, and other frames are waited out
            // one at a time. The loop is bounded at 2000 steps.
            for (int i = 0; i < 2000 && run.State != "Run"; i++)
                yield return run.State == "IntroScreen" || run.State == "ObjectiveScreen" ? run.Tap(Buttons.A) : run.Frames(1);
            // Start can only pause once pausing is enabled.
            yield return () => run.Field<LevelManager>("levelManager").isPauseingEnabled;
            Player player = run.Field<Player>("player");

            // Up pitches up; with Invert Y on (pause -> Options -> Settings) it pitches down
            float pitch = player.rotation.X;
            // Up is held 10 frames so that the pitch change is measurable.
            yield return run.Type(Keys.Up, 10);
            Assert.True(player.rotation.X > pitch);
            pitch = player.rotation.X;
            yield return run.Tap(Buttons.Start);
            Assert.Same(Menus(run).PauseScreen, Menus(run).ActiveScreen);
            Assert.True(Engine.IsPaused);
            Assert.Equal(StateOfGame.RESUME, Engine.StateOfGame);
            // Down then A in the pause screen opens Options [2].
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.A);
            yield return Shows(run, 2);
            Screen(run, 2).selectedItem = 2;
            yield return run.Tap(Buttons.A);
            // Item 4 of Settings is Invert Y, and DPadRight turns it on.
            Screen(run, 7).selectedItem = 4;
            yield return run.Tap(Buttons.DPadRight);
            yield return run.Tap(Buttons.B);
            yield return run.Tap(Buttons.B);
            yield return Shows(run, 6);
            yield return run.Tap(Buttons.DPadUp);
            yield return run.Tap(Buttons.A);
            Assert.False(Engine.IsPaused);
            Assert.Equal(StateOfGame.PLAY, Engine.StateOfGame);
            // The pitch is compared with its value taken before pausing. With Invert Y on, Up must
            // lower it.
            yield return run.Type(Keys.Up, 3);
            Assert.True(player.rotation.X < pitch);

            // Back To Menu: level, score, money and weapons reset
            SceneEnv.Score = 700;
            // Money and a bought weapon are set so that the reset to one available weapon can be
            // seen.
            Player.MoneyLeft = 900;
            Player.lstMachineItem[1].IsBought = true;
            Player.lstAvailableWeapons.Add(Player.lstMachineItem[1]);
            yield return run.Type(Keys.P);
            // Item 2 of the pause screen is Back To Menu, set directly before Enter.
            Menus(run).PauseScreen.selectedItem = 2;
            yield return run.Type(Keys.Enter);
            yield return run.InState("StartScreen");
            yield return Shows(run, 10);
            Assert.Equal(0, SceneEnv.currentLevel);
            Assert.Equal(0, SceneEnv.Score);
            Assert.Equal(0, Player.MoneyLeft);
            Assert.False(Player.lstMachineItem[1].IsBought);
            Assert.Single(Player.lstAvailableWeapons);
        }

        /// <summary>Back asks "Exit game?"; B says no; A leaves the game.</summary>
        [Fact]
        public void BackAsksThenExits()
        {
            GameRun.Play(run => Exit(run));
        }

        IEnumerable<object> Exit(GameRun run)
        {
            yield return run.InState("StartScreen");
            // On the start screen, the first B asks to exit and a second B answers no.
            yield return run.Tap(Buttons.B);
            Assert.True(LevelManager.confirmExit);
            yield return run.Tap(Buttons.B);
            Assert.False(LevelManager.confirmExit);
            yield return ToMainMenu(run);
            yield return run.Tap(Buttons.Back);
            Assert.True(LevelManager.confirmExit);
            // A is held until the game reports the SelectButton trigger, then released.
            run.Pad.Press(Buttons.A);
            yield return () => Engine.TriggerState == TriggerStates.SelectButton;
            run.Pad.Release(Buttons.A);
            // Waits until MonoGame's private exit flag is set on the game, which shows that the
            // game itself asked to exit.
            yield return () => (bool)typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(run.TheGame);
        }
    }
}
