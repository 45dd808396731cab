using System;
using System.Collections.Generic;
using System.Linq;
using GameTemplateUpdated;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Xunit;
using YEngine;

namespace AlienHideout.Tests
{
    /// <summary>
    /// Wipeout mode (full game, through the test's own switch of the Guide stand-in) and the weapon shop.
    /// </summary>
    public class WipeoutShopTests
    {
        #region Steps
        /// <summary>Start screen -> main menu -> Play Game -> Wipeout, up to play; records the states passed.</summary>
        static IEnumerable<object> StartWipeout(GameRun run, List<string> states)
        {
            yield return run.InState("StartScreen");
            yield return run.Tap(Buttons.Start);
            yield return run.InState("Menu");
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.A);
            // Records every state seen on the way, so the path to Run can be checked.
            yield return () => { states.Add(run.State); return run.State == "Run"; };
        }

        /// <summary>Meets the level's goals through the game's own counts (aliens, UFOs, crop machines), up to the level end screen.</summary>
        static IEnumerable<object> FinishLevel(GameRun run)
        {
            // Each counter is set to the level's own maximum, as if every target had been hit.
            SceneEnv.NoofAliensShot = SceneEnv.totalAlientobeShot;
            SceneEnv.totalUFOsKilled = SceneEnv.levelUFOsMaxForWO[SceneEnv.currentLevel];
            SceneEnv.totalCCMSKilled = SceneEnv.levelCCMSMaxForWO[SceneEnv.currentLevel];
            yield return run.InState("LevelEndScreen");
        }

        /// <summary>From the level end screen: the shop, the UGI and a box of its ammunition, back.</summary>
        static IEnumerable<object> BuyUGIAndAmmunition(GameRun run)
        {
            // 5070 covers the UGI (5000) and one box of ammunition (50), leaving 20.
            Player.MoneyLeft = 5070;
            yield return run.Tap(Buttons.X);
            yield return run.InState("Shoppingscreen");
            // DPadRight moves from the pistol (item 0) to the UGI (item 1); the first A buys the
            // gun, the second its ammunition.
            yield return run.Tap(Buttons.DPadRight);
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.X);
            yield return run.InState("LevelEndScreen");
        }

        static void AssertNothingBought()
        {
            Assert.Equal(0, Player.MoneyLeft);
            // Only the pistol is left, and guns 1 to 4 are neither bought nor loaded.
            Assert.Equal(new[] { Player.lstMachineItem[0] }, Player.lstAvailableWeapons);
            Assert.All(Player.lstMachineItem.GetRange(1, 4), gun => Assert.False(gun.IsBought || gun.totalbullets > 0));
        }
        #endregion

        /// <summary>
        /// Wipeout starts through the transition, goes from level to level with its UFOs and crop machines
        /// (no more than the level allows), and after level 20 back to the menu.
        /// </summary>
        [Fact]
        public void WipeoutGoesFromLevelToLevelAndEndsAfterTwenty()
        {
            GameRun.Play(WipeoutScript, true);
        }

        IEnumerable<object> WipeoutScript(GameRun run)
        {
            List<string> states = new List<string>();
            yield return StartWipeout(run, states);
            // Apart from the menu, Wipeout passes only through the transition to Run, with no
            // intro or objective screen.
            Assert.Equal(new[] { "StartTransition", "Run" }, states.Where(state => state != "Menu").Distinct());
            Assert.Equal(GameTheme.Wipeout, SceneEnv.gameTheme);
            for (int level = 1; level <= 2; level++)
            {
                Assert.Equal(level, SceneEnv.currentLevel);
                // Each level brings exactly its own number of UFOs and crop machines.
                Assert.Equal(SceneEnv.levelUFOsMaxForWO[level], SceneEnv.lstufo.FindAll(ufo => ufo.IsBorn).Count);
                Assert.Equal(SceneEnv.levelCCMSMaxForWO[level], SceneEnv.lstCropMachines.FindAll(ccm => ccm.IsAlive).Count);
                yield return FinishLevel(run);
                Assert.Equal("Ready for more?", run.Field<string>("levelEndScreenText"));
                yield return run.Tap(Buttons.A);
                yield return run.InState("Run");
            }

            // level 3 allows five crop machines: two leaving at once bring back one
            SceneEnv.lstCropMachines.GetRange(0, 2).ForEach(ccm => { ccm.body.AnimationSceneObject.Visibility = ObjectVisibility.None; ccm.IsAlive = false; });
            yield return run.Frames(3);
            // The count of crop machines made stops at the level's maximum.
            Assert.Equal(SceneEnv.levelCCMSMaxForWO[3], SceneEnv.totalCCMSGenerated);
            Assert.Equal(3, SceneEnv.lstCropMachines.FindAll(ccm => ccm.IsAlive).Count);

            // levels 13 to 20 have their UFOs and crop machines too
            SceneEnv.currentLevel = 12;
            yield return FinishLevel(run);
            yield return run.Tap(Buttons.A);
            yield return run.InState("Run");
            Assert.Equal(13, SceneEnv.currentLevel);
            Assert.Equal(3, SceneEnv.lstufo.FindAll(ufo => ufo.IsBorn).Count);
            Assert.Equal(4, SceneEnv.lstCropMachines.FindAll(ccm => ccm.IsAlive).Count);
            // After level 20 the end text changes, and A leads back to the start screen instead of
            // a new level.
            SceneEnv.currentLevel = 20;
            yield return FinishLevel(run);
            Assert.Equal("Congratulations!!!", run.Field<string>("levelEndScreenText"));
            yield return BuyUGIAndAmmunition(run);
            yield return run.Tap(Buttons.A);
            yield return run.InState("StartScreen");
            LevelManager levelManager = run.Field<LevelManager>("levelManager");
            Assert.Same(levelManager.MenuSystem.MenuScreens[10], levelManager.MenuSystem.ActiveScreen);
            Assert.Equal(0, SceneEnv.currentLevel);
            // Ending the game also clears the money, the purchases and the level.
            AssertNothingBought();
            yield return run.Tap(Buttons.A);
            yield return run.InState("Menu");
            Assert.Same(levelManager.MenuSystem.MenuScreens[0], levelManager.MenuSystem.ActiveScreen);
        }

        /// <summary>X opens the shop; DPad browses; A buys the gun, then a box of its ammunition; X returns.</summary>
        [Fact]
        public void ShopSellsTheGunThenItsAmmunition()
        {
            GameRun.Play(ShopScript, true);
        }

        IEnumerable<object> ShopScript(GameRun run)
        {
            yield return StartWipeout(run, new List<string>());
            yield return FinishLevel(run);
            Player.MoneyLeft = 5070;
            yield return run.Tap(Buttons.X);
            yield return run.InState("Shoppingscreen");
            yield return run.Tap(Buttons.DPadRight);
            Gun ugi = Player.lstMachineItem[1];
            Assert.True(ugi.isSelected && !Player.lstMachineItem[0].isSelected);
            Assert.Equal(1, Player.selectedGunItem);
            yield return run.Tap(Buttons.A);
            Assert.True(ugi.IsBought);
            // The gun costs 5000: 5070 - 5000 = 70.
            Assert.Equal(70, Player.MoneyLeft);
            Assert.Contains(ugi, Player.lstAvailableWeapons);
            yield return run.Tap(Buttons.A);
            Assert.Equal(30, ugi.totalbullets);
            // A box adds 30 bullets for 50: 70 - 50 = 20.
            Assert.Equal(20, Player.MoneyLeft);
            yield return run.Tap(Buttons.X);
            yield return run.InState("LevelEndScreen");
        }

        /// <summary>In play: the bought gun is the player's in the next level, firing uses its ammunition, Back To Menu clears it.</summary>
        [Fact]
        public void BoughtGunServesInTheNextLevelUntilBackToMenu()
        {
            GameRun.Play(NextLevelScript, true);
        }

        IEnumerable<object> NextLevelScript(GameRun run)
        {
            yield return StartWipeout(run, new List<string>());
            yield return FinishLevel(run);
            yield return BuyUGIAndAmmunition(run);
            yield return run.Tap(Buttons.A);
            yield return run.InState("Run");
            Player player = run.Field<Player>("player");
            // Each level begins with the pistol, even with a gun bought.
            Assert.Equal("Pistol", player.currentGun.Name);
            yield return run.Tap(Buttons.DPadRight);
            Assert.Same(Player.lstMachineItem[1], player.currentGun);
            Assert.Equal(30, player.currentGun.totalbullets);
            yield return run.Tap(Buttons.RightTrigger);
            // One shot uses one bullet of the bought gun: 30 -> 29.
            yield return () => player.currentGun.totalbullets == 29;
            yield return run.Tap(Buttons.DPadRight);
            // With only two guns owned, the next step wraps back to the pistol.
            Assert.Equal("Pistol", player.currentGun.Name);
            yield return run.Tap(Buttons.Start);
            yield return () => Engine.IsPaused;
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.A);
            yield return run.InState("StartScreen");
            AssertNothingBought();
        }

        /// <summary>
        /// The shop's rules, with the keys: Y opens it; L/R (and DPad, left stick) wrap around the five weapons;
        /// short money beeps and buys nothing, gun or ammunition; the pistol needs no ammunition; X returns.
        /// </summary>
        [Fact]
        public void ShopWrapsAroundAndSellsNothingOnShortMoney()
        {
            GameRun.Play(ShopRulesScript, true);
        }

        IEnumerable<object> ShopRulesScript(GameRun run)
        {
            yield return StartWipeout(run, new List<string>());
            yield return FinishLevel(run);
            yield return run.Type(Keys.Y);
            yield return run.InState("Shoppingscreen");
            yield return run.Type(Keys.L);
            // L from the first of the five weapons wraps to the last (4), and R wraps back to 0.
            Assert.Equal(4, Player.selectedGunItem);
            yield return run.Type(Keys.R);
            Assert.Equal(0, Player.selectedGunItem);
            yield return run.Tap(Buttons.DPadLeft);
            Assert.Equal(4, Player.selectedGunItem);
            run.Pad.SetLeftStick(Vector2.UnitX);
            yield return () => Player.selectedGunItem == 0;
            // The stick goes back to rest so the selection doesn't keep moving.
            run.Pad.SetLeftStick(Vector2.Zero);
            Player.MoneyLeft = 100;
            yield return run.Type(Keys.A);
            Assert.Equal(100, Player.MoneyLeft);
            // On the pistol, A spends nothing and loads nothing, since it needs no ammunition.
            Assert.Equal(0, Player.lstMachineItem[0].totalbullets);
            yield return run.Type(Keys.R);
            // One short of the gun's 5000: a beep, and nothing bought.
            Player.MoneyLeft = 4999;
            Engine.GameSound.SoundName = null;
            yield return run.Type(Keys.A);
            Assert.Equal("beep_sound_1", Engine.GameSound.SoundName);
            Assert.False(Player.lstMachineItem[1].IsBought);
            Assert.Equal(4999, Player.MoneyLeft);
            Player.MoneyLeft = 5049;
            yield return run.Type(Keys.A);
            // 5049 buys the gun and leaves 49, one short of a 50 box.
            Assert.Equal(49, Player.MoneyLeft);
            Engine.GameSound.SoundName = null;
            yield return run.Type(Keys.A);
            Assert.Equal("beep_sound_1", Engine.GameSound.SoundName);
            Assert.Equal(0, Player.lstMachineItem[1].totalbullets);
            Assert.Equal(49, Player.MoneyLeft);
            yield return run.Type(Keys.X);
            yield return run.InState("LevelEndScreen");
        }
    }
}
