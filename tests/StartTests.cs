/*
 * Plays the game from launch through the SunburnScreen state and the splash display to the
 * StartScreen state, with each yielded step handed to GameRun.Play, then checks which menu screen
 * is active.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Rendering;
using Xunit;
using YEngine;

namespace AlienHideout.Tests
{
    public class StartTests
    {
        /// <summary>Splash, logo video, then the start screen (MenuScreens[10]).</summary>
        [Fact]
        public void StartsThroughSplashAndLogoToTheStartScreen()
        {
            GameRun.Play(StartScript);
        }

        IEnumerable<object> StartScript(GameRun run)
        {
            yield return run.InState("SunburnScreen");
            yield return () => SplashScreenGameComponent.DisplayComplete;
            yield return run.InState("StartScreen");
            LevelManager levelManager = run.Field<LevelManager>("levelManager");
            // Assert.Same compares references, so the active screen must be the very instance
            // stored at MenuScreens[10].
            Assert.Same(levelManager.MenuSystem.MenuScreens[10], levelManager.MenuSystem.ActiveScreen);
        }
    }
}
