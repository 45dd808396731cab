using System;
using System.Collections.Generic;
using System.IO;
using GameTemplateUpdated;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;
using YEngine;

namespace AlienHideout.Tests
{
    public class HighScoreTests
    {
        /// <summary>
        /// Each call makes its own folder under the temp path, so no test can read a highscores.lst
        /// left by another run.
        /// </summary>
        static string FreshStorage()
        {
            string path = Path.Combine(Path.GetTempPath(), "alienhideout-scores-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        static string ScoreFile(string storage)
        {
            // The game keeps its list in an AlienHideout folder under the storage root; the tests
            // look for the file only at this path.
            return Path.Combine(storage, "AlienHideout", "highscores.lst");
        }

        static HighScoreData Scores
        {
            // Read from the pool on every use, so after a test puts new HighScoreData in the pool,
            // every check sees the new object.
            get { return (HighScoreData)GlobalVariablePool.GetValue("HighScoreData"); }
        }

        /// <summary>The row of the player in that mode, or -1.</summary>
        static int Row(string name, string mode)
        {
            // Matches on both name and mode, because one player can hold a separate row in each
            // mode.
            HighScoreData data = Scores;
            for (int i = 0; i < data.Count; i++)
                if (data.PlayerName[i] == name && data.GameThemes[i] == mode)
                    return i;
            return -1;
        }

        /// <summary>Start screen -> Start -> storage asked for (as at a new start, in that folder) -> main menu.</summary>
        static IEnumerable<object> ToMainMenu(GameRun run, string storage)
        {
            // Set before the start screen, because pressing Start asks for storage and that prompt
            // must land in this test's folder.
            Environment.SetEnvironmentVariable("ALIENHIDEOUT_STORAGE", storage);
            yield return run.InState("StartScreen");
            yield return run.Tap(Buttons.Start);
            yield return run.InState("Menu");
        }

        /// <summary>
        /// In play, meets the level's objectives through the game's own counters (as shooting, bombing and
        /// burning would), waits for the level end screen and checks what UpdateScoreData recorded.
        /// </summary>
        static IEnumerable<object> FinishLevel(GameRun run, string mode)
        {
            yield return run.InState("Run");
            // Level and shot count are read before the wait, so the checks compare with the values
            // the objectives were met with.
            int level = SceneEnv.currentLevel;
            SceneEnv.MiniBaseDestroyed = true;
            SceneEnv.totalUFOsKilled = SceneEnv.levelUFOsMaxForWO[level];
            SceneEnv.totalCCMSKilled = SceneEnv.levelCCMSMaxForWO[level];
            SceneEnv.NoofAliensShot = SceneEnv.totalAlientobeShot;
            int shot = SceneEnv.totalAlientobeShot;
            yield return run.InState("LevelEndScreen");
            int row = Row("Player", mode);
            Assert.True(row >= 0, "no entry for Player in " + mode);
            Assert.Equal(level, Scores.Level[row]);
            Assert.Equal(shot, Scores.Score[row]);
        }

        /// <summary>Level end screen -> A -> next level -> Start -> pause -> Back To Menu -> the start screen.</summary>
        static IEnumerable<object> NextLevelThenBackToMenu(GameRun run)
        {
            yield return run.Tap(Buttons.A);
            // Only Adventure shows an objective screen before play resumes; Wipeout goes straight
            // to Run.
            if (SceneEnv.gameTheme == GameTheme.Adventure)
            {
                yield return run.InState("ObjectiveScreen");
                yield return run.Tap(Buttons.A);
            }
            yield return run.InState("Run");
            yield return run.Tap(Buttons.Start);
            yield return () => Engine.IsPaused;
            // Two steps down from Resume reach Back To Menu, which is item 2 of the pause screen.
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.A);
            yield return run.InState("StartScreen");
        }

        /// <summary>Main menu -> down to Hall of Fame [13] -> A: the screen that lists HighScoreData.</summary>
        static IEnumerable<object> OpenHallOfFame(GameRun run, string mode)
        {
            MenuSystem menus = run.Field<LevelManager>("levelManager").MenuSystem;
            // Three steps down from Play Game reach Hall of Fame, the fourth main-menu item.
            for (int i = 0; i < 3; i++)
                yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.A);
            Assert.Same(menus.MenuScreens[13], menus.ActiveScreen);
            Assert.Same(menus.HighScoreScreen, menus.ActiveScreen);
            Assert.True(Row("Player", mode) >= 0);
        }

        /// <summary>
        /// Back until the exit dialog shows, then A: the game's exit (TriggerState SelectButton, which
        /// TemplateGame.Update turns into Exit(); the run then exits, and UnloadContent runs).
        /// </summary>
        static IEnumerable<object> Exit(GameRun run)
        {
            while (!LevelManager.confirmExit)
                yield return run.Tap(Buttons.B);
            // A stays held until the game reports the selection, so the press can't slip between
            // frames.
            run.Pad.Press(Buttons.A);
            yield return () => Engine.TriggerState == TriggerStates.SelectButton;
            run.Pad.Release(Buttons.A);
        }

        /// <summary>In trial: the level end is recorded, Hall of Fame shows it, and nothing is written.</summary>
        [Fact]
        public void TrialLevelEndIsRecordedAndListedButNotWritten()
        {
            string storage = FreshStorage();
            try
            {
                GameRun.Play(run => TrialScript(run, storage));
                // Trial mode records in memory only, so no file may exist after exit.
                Assert.False(File.Exists(ScoreFile(storage)));
            }
            finally
            {
                Directory.Delete(storage, true);
            }
        }

        IEnumerable<object> TrialScript(GameRun run, string storage)
        {
            yield return ToMainMenu(run, storage);
            // A opens Play Game, and the second A picks the first mode, Adventure.
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.A);
            yield return run.InState("IntroScreen");
            yield return run.Tap(Buttons.A);
            yield return run.InState("ObjectiveScreen");
            yield return run.Tap(Buttons.A);
            yield return FinishLevel(run, "Adventure");
            yield return NextLevelThenBackToMenu(run);
            yield return run.Tap(Buttons.Start);
            yield return run.InState("Menu");
            yield return OpenHallOfFame(run, "Adventure");
            yield return Exit(run);
        }

        /// <summary>
        /// In full mode: a Wipeout level end is written on exit to highscores.lst, loaded at the next
        /// start and listed again in Hall of Fame.
        /// </summary>
        [Fact]
        public void FullModeScoresAreWrittenOnExitAndListedAtTheNextStart()
        {
            string storage = FreshStorage();
            try
            {
                // Played in full mode (true); the trial run above writes nothing.
                GameRun.Play(run => FullModeScript(run, storage), true);
                Assert.True(File.Exists(ScoreFile(storage)));
                // A second run on the same folder proves the score came back from the file and not
                // from memory.
                GameRun.Play(run => NextStartScript(run, storage), true);
            }
            finally
            {
                Directory.Delete(storage, true);
            }
        }

        IEnumerable<object> FullModeScript(GameRun run, string storage)
        {
            yield return ToMainMenu(run, storage);
            yield return run.Tap(Buttons.A);
            yield return run.Tap(Buttons.DPadDown);
            yield return run.Tap(Buttons.A);
            yield return FinishLevel(run, "Wipeout");
            yield return NextLevelThenBackToMenu(run);
            // Nothing is written by returning to the menu; the file appears only on exit.
            Assert.False(File.Exists(ScoreFile(storage)));
            yield return Exit(run);
        }

        IEnumerable<object> NextStartScript(GameRun run, string storage)
        {
            yield return ToMainMenu(run, storage);
            yield return OpenHallOfFame(run, "Wipeout");
            Assert.Equal(1, Scores.Level[Row("Player", "Wipeout")]);
        }

        /// <summary>
        /// HighScores' rules (new player, same player same mode, same player other modes, top ten by level),
        /// saved, reloaded through the storage replacement; a missing or unreadable file gives the default data;
        /// the ranking by levels of the other SaveHighScore.
        /// </summary>
        [Fact]
        public void HighScoresRulesSaveAndReload()
        {
            object before = GlobalVariablePool.GetValue("HighScoreData");
            string storage = FreshStorage();
            Environment.SetEnvironmentVariable("ALIENHIDEOUT_STORAGE", storage);
            StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(null, null));
            try
            {
                new HighScores(10, device);
                // With no file in the fresh folder, all ten rows start empty.
                Assert.All(Scores.PlayerName, Assert.Null);

                HighScores.SaveHighScore("Ann", 1, 20, "Adventure");
                HighScores.SaveHighScore("Ann", 2, 30, "Adventure");
                // The same player in the same mode keeps one row: scores add up (20 + 30 = 50) and
                // the level becomes 2.
                Assert.Equal(new[] { "Ann", null }, new[] { Scores.PlayerName[0], Scores.PlayerName[1] });
                Assert.Equal(50, Scores.Score[0]);
                Assert.Equal(2, Scores.Level[0]);

                HighScores.SaveHighScore("Ann", 3, 5, "Wipeout");
                // Rows are ordered by level, so Ann's Wipeout level 3 goes above her Adventure
                // level 2.
                Assert.Equal(new[] { "Wipeout", "Adventure" }, new[] { Scores.GameThemes[0], Scores.GameThemes[1] });
                Assert.Equal(new[] { 3, 2 }, new[] { Scores.Level[0], Scores.Level[1] });
                HighScores.SaveHighScore("Ann", 1, 7, "Survival");
                Assert.Equal(7, Scores.Score[Row("Ann", "Survival")]);

                for (int level = 4; level <= 12; level++)
                    HighScores.SaveHighScore("Bob" + level, level, level * 10, "Wipeout");
                // Bob4 to Bob12 add nine rows to Ann's three; only the top ten by level stay:
                // Bob12 down to Bob4, then Ann's Wipeout level 3, while her Adventure (2) and
                // Survival (1) rows drop out.
                Assert.Equal("Bob12", Scores.PlayerName[0]);
                Assert.Equal("Ann", Scores.PlayerName[9]);
                Assert.Equal(3, Scores.Level[9]);
                Assert.Equal(-1, Row("Ann", "Adventure"));

                HighScoreData saved = Scores;
                HighScores.SaveHighScores(device);
                // An empty list is put in the pool first, so equal values after loading can only
                // come from the file.
                GlobalVariablePool.SetValue("HighScoreData", new HighScoreData(10));
                new HighScores(10, device);
                Assert.Equal(saved.PlayerName, Scores.PlayerName);
                Assert.Equal(saved.Score, Scores.Score);
                Assert.Equal(saved.Level, Scores.Level);
                Assert.Equal(saved.GameThemes, Scores.GameThemes);

                File.WriteAllText(ScoreFile(storage), "not a score list");
                // An unreadable file gives the default list: ten rows, no names.
                new HighScores(10, device);
                Assert.Equal(10, Scores.Count);
                Assert.All(Scores.PlayerName, Assert.Null);

                // ranked by each player's own total of levels
                HighScores.SaveHighScore("Dee", 9, 0, 0, 0);
                HighScores.SaveHighScore("Eve", 1, 0, 0, 0);
                Assert.Equal(new[] { "Dee", "Eve" }, new[] { Scores.PlayerName[0], Scores.PlayerName[1] });
            }
            finally
            {
                // The pool is global and other tests use it, so its earlier contents go back, or
                // an empty list if there were none.
                GlobalVariablePool.SetValue("HighScoreData", before ?? new HighScoreData(10));
                Directory.Delete(storage, true);
            }
        }
    }
}
