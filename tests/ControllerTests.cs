/*
 * Tests the controller layer and two engine rules beneath it, using VirtualController pads. The
 * controller tests cover which pad the game adopts, pausing on disconnect, vibration reaching the
 * motors and decaying, and detection of a press once per hold; the engine rule is the CheckTime
 * interval timer. Taps here go through a local Tap that waits on GamePad.GetState for the right
 * player index, so they work for a second pad too. The static field second is set by
 * SelectPadScript and read by Tap. The CheckTime test runs without a GameRun: it sets the static
 * Engine.GameTime directly and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using GameTemplateUpdated;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XboxController;
using Xunit;
using YEngine;

namespace AlienHideout.Tests
{
    /// <summary>The controller and the engine rules under it: pressed-this-frame input, CheckTime.</summary>
    public class ControllerTests
    {
        /// <summary>Presses and releases a button, each held until the game has seen it (a slow game updates several times a poll).</summary>
        static IEnumerable<object> Tap(VirtualController pad, Buttons button)
        {
            // The pad is compared by reference with second. Every other pad is treated as player
            // one.
            PlayerIndex index = pad == second ? PlayerIndex.Two : PlayerIndex.One;
            pad.Press(button);
            // Waiting on the framework's own pad state, rather than a frame count, keeps the press
            // down until it has surely been polled.
            yield return () => GamePad.GetState(index).IsButtonDown(button);
            pad.Release(button);
            yield return () => GamePad.GetState(index).IsButtonUp(button);
        }

        /// <summary>From the start screen into Adventure play with the given pad.</summary>
        static IEnumerable<object> IntoPlay(GameRun run, VirtualController pad)
        {
            LevelManager levelManager = run.Field<LevelManager>("levelManager");
            yield return Tap(pad, Buttons.Start);
            yield return run.InState("Menu");
            yield return Tap(pad, Buttons.A);
            yield return () => levelManager.MenuSystem.ActiveScreen == levelManager.MenuSystem.MenuScreens[12];
            yield return Tap(pad, Buttons.A);
            yield return run.InState("IntroScreen");
            yield return Tap(pad, Buttons.A);
            yield return run.InState("ObjectiveScreen");
            yield return Tap(pad, Buttons.A);
            // Both the run's state and the engine's StateOfGame must have reached play.
            yield return () => run.State == "Run" && Engine.StateOfGame == StateOfGame.PLAY;
        }

        /// <summary>Start, then Back To Menu (third item of the pause menu): the start screen again.</summary>
        static IEnumerable<object> BackToMenu(GameRun run, VirtualController pad)
        {
            yield return Tap(pad, Buttons.Start);
            yield return () => Engine.IsPaused;
            // Two DPadDown taps move the pause menu selection to its third item before A chooses
            // it.
            yield return Tap(pad, Buttons.DPadDown);
            yield return Tap(pad, Buttons.DPadDown);
            yield return Tap(pad, Buttons.A);
            yield return run.InState("StartScreen");
        }

        /// <summary>
        /// This is null until SelectPadScript creates it, so other scripts tap only as player one.
        /// </summary>
        static VirtualController second;

        /// <summary>The first pad that gives input before the profile is chosen is the game's, until Back To Menu.</summary>
        [Fact]
        public void FirstPadToGiveInputIsTheGamesUntilBackToMenu()
        {
            GameRun.Play(SelectPadScript);
        }

        IEnumerable<object> SelectPadScript(GameRun run)
        {
            yield return run.InState("StartScreen");
            second = new VirtualController(run.TheGame);
            try
            {
                // Before any input, the game's pad is player one.
                Assert.Equal(PlayerIndex.One, Engine.GamePadDevice.PlayerIndex);
                // The first A comes from the second pad. The game adopts PlayerIndex.Two and locks
                // onto it.
                yield return Tap(second, Buttons.A);
                yield return run.InState("Menu");
                Assert.Equal(PlayerIndex.Two, Engine.GamePadDevice.PlayerIndex);
                Assert.True(Engine.LockGamePaddevice);

                yield return IntoPlay(run, second);
                // While the lock holds, a tap on the first pad does not take the game back.
                yield return Tap(run.Pad, Buttons.A);
                Assert.Equal(PlayerIndex.Two, Engine.GamePadDevice.PlayerIndex);

                yield return BackToMenu(run, second);
                // Back To Menu releases the lock, so the first pad's next A makes it the game's
                // pad again.
                Assert.False(Engine.LockGamePaddevice);
                yield return Tap(run.Pad, Buttons.A);
                Assert.Equal(PlayerIndex.One, Engine.GamePadDevice.PlayerIndex);
            }
            finally
            {
                // Detaching in finally removes the second pad even when an assertion fails.
                second.Detach();
            }
        }

        /// <summary>During play a pad that disconnects pauses the game and the music; its return resumes both.</summary>
        [Fact]
        public void DisconnectPausesPlayAndReconnectResumes()
        {
            GameRun.Play(DisconnectScript);
        }

        IEnumerable<object> DisconnectScript(GameRun run)
        {
            yield return run.InState("StartScreen");
            yield return IntoPlay(run, run.Pad);
            yield return () => MediaPlayer.State == MediaState.Playing;

            run.Pad.Detach();
            yield return () => Engine.IsPaused;
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            // The game stays paused for 30 frames while the pad is missing.
            yield return run.Frames(30);
            Assert.True(Engine.IsPaused);

            run.Pad.Attach();
            yield return () => !Engine.IsPaused;
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("Run", run.State);
            yield return BackToMenu(run, run.Pad);
        }

        /// <summary>Vibration reaches the pad and decays; it stops while the game is paused and comes back after.</summary>
        [Fact]
        public void VibrationReachesThePadDecaysAndPausesWithTheGame()
        {
            GameRun.Play(VibrationScript);
        }

        IEnumerable<object> VibrationScript(GameRun run)
        {
            yield return run.InState("StartScreen");
            yield return IntoPlay(run, run.Pad);

            // The motors must show the values at once, before any frame passes. After two frames
            // the left motor has decayed to between 0.5 and 0.95, and it later reaches 0.
            SceneEnv.LeftVibration = 1;
            SceneEnv.RightVibration = 0.5f;
            Assert.Equal(1, run.Pad.LeftMotor, 2);
            Assert.Equal(0.5f, run.Pad.RightMotor, 2);
            yield return run.Frames(2);
            Assert.InRange(run.Pad.LeftMotor, 0.5f, 0.95f);
            yield return () => run.Pad.LeftMotor == 0 && run.Pad.RightMotor == 0;

            // The lambda keeps raising vibration on every poll until the game pauses. It reports
            // true only once the game is paused and the left motor is 0.
            Func<bool> vibrateUntilPaused = () =>
            {
                if (!Engine.IsPaused)
                {
                    SceneEnv.LeftVibration = 1;
                    SceneEnv.RightVibration = 1;
                }
                return Engine.IsPaused && run.Pad.LeftMotor == 0;
            };
            // It is called once before Start is pressed, so the motors are already running when
            // the press arrives.
            vibrateUntilPaused();
            run.Pad.Press(Buttons.Start);
            yield return vibrateUntilPaused;
            run.Pad.Release(Buttons.Start);
            // The device keeps a positive leftMotor while paused, even though the pad itself is
            // silent.
            float kept = Engine.GamePadDevice.leftMotor;
            Assert.True(kept > 0);

            yield return Tap(run.Pad, Buttons.A);   // Resume
            // After Resume the motor comes back no higher than the kept value, and then decays to
            // 0.
            yield return () => run.Pad.LeftMotor > 0;
            Assert.InRange(run.Pad.LeftMotor, 0.01f, kept);
            yield return () => run.Pad.LeftMotor == 0;
            yield return BackToMenu(run, run.Pad);
        }

        /// <summary>Pressed-this-frame: once per hold, for keys, buttons, stick directions and triggers past half-way.</summary>
        [Fact]
        public void PressedCountsOncePerHoldForKeysButtonsSticksAndTriggers()
        {
            GameRun.Play(PressedScript);
        }

        IEnumerable<object> PressedScript(GameRun run)
        {
            yield return run.InState("StartScreen");
            // The triggers are set to 0.3 (left) and 1 (right). The left trigger is below half-way
            // and must count neither as pressed nor held. The last slot of each array counts
            // Space.
            Buttons[] buttons = { Buttons.X, Buttons.LeftThumbstickLeft, Buttons.RightThumbstickUp, Buttons.RightTrigger, Buttons.LeftTrigger };
            int[] pressed = new int[buttons.Length + 1], held = new int[buttons.Length + 1];
            Func<bool> count = () =>
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    pressed[i] += Engine.GamePadDevice.WasButtonPressed(buttons[i]) ? 1 : 0;
                    held[i] += Engine.GamePadDevice.IsButtonDown(buttons[i]) ? 1 : 0;
                }
                pressed[buttons.Length] += Engine.KeyBoardDevice.WasKeyPressed(Keys.Space) ? 1 : 0;
                held[buttons.Length] += Engine.KeyBoardDevice.IsKeyDown(Keys.Space) ? 1 : 0;
                // Counting stops after the fifth poll with X down. Each input held past its
                // threshold must then count 1 press and 5 holds.
                return held[0] == 5;
            };

            run.Pad.Press(Buttons.X);
            run.Pad.SetLeftStick(new Vector2(-1, 0));
            run.Pad.SetRightStick(new Vector2(0, 1));
            run.Pad.SetTriggers(0.3f, 1);
            run.Key(Keys.Space, true);
            yield return count;
            Assert.Equal(new[] { 1, 1, 1, 1, 0, 1 }, pressed);
            Assert.Equal(new[] { 5, 5, 5, 5, 0, 5 }, held);

            run.Pad.Release(Buttons.X);
            run.Pad.SetLeftStick(Vector2.Zero);
            run.Pad.SetRightStick(Vector2.Zero);
            run.Pad.SetTriggers(0, 0);
            run.Key(Keys.Space, false);
            // Once X is reported up, five more polls must count no press and no hold for any
            // input.
            yield return () => !Engine.GamePadDevice.IsButtonDown(Buttons.X);
            Array.Clear(pressed);
            Array.Clear(held);
            for (int frame = 0; frame < 5; frame++)
            {
                yield return run.Frames(0);
                count();
            }
            Assert.Equal(new int[6], pressed);
            Assert.Equal(new int[6], held);
        }

        /// <summary>CheckTime: true once each interval, counted from its start; timeFlagStart = true restarts it.</summary>
        [Fact]
        public void CheckTimeFiresOnceEachIntervalAndRestarts()
        {
            GameTime saved = Engine.GameTime;
            try
            {
                CheckTime timer = new CheckTime();
                Func<int, bool> at = seconds =>
                {
                    Engine.GameTime = new GameTime(TimeSpan.FromSeconds(seconds), TimeSpan.Zero);
                    return timer.CheckTimeCounter(2);
                };
                // With an interval of 2, the first call at 10 only starts counting. The timer
                // fires at 12 and 14. After timeFlagStart is set, 15 restarts the count, so the
                // next firing is at 17.
                Assert.False(at(10));
                Assert.False(at(11));
                Assert.True(at(12));
                Assert.False(at(13));
                Assert.True(at(14));
                timer.timeFlagStart = true;
                Assert.False(at(15));
                Assert.False(at(16));
                Assert.True(at(17));
            }
            finally
            {
                // Engine.GameTime is static and shared with other tests, so the saved value is put
                // back.
                Engine.GameTime = saved;
            }
        }
    }
}
