/*
 * Keeps a small high-score table as one HighScoreData value held in GlobalVariablePool under the
 * key "HighScoreData". The HighScores constructor fills that entry first. It deserializes
 * highscores.lst from a storage container or, when the file is missing, unreadable or no device is
 * connected, copies rows from the pooled ProfileData. The static getters and SaveHighScore
 * overloads all read that entry, so they depend on this having run. Each overload copies the
 * parallel arrays into Record objects, merges one player, sorts by one field in descending order,
 * writes the top rows back and stores the table again. SaveHighScores writes the pooled table to
 * the file as XML.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
#endregion

namespace YEngine
{
    /// <summary>
    /// One row of the table while it is being merged and sorted; each constructor fills a different
    /// subset of fields and leaves the rest at 0 or null.
    /// </summary>
    public class Record
    {
        public string name;
        public int score;
        public string storedgametheme;
        public int prestigePoints;
        /// <summary>
        /// Sort key for the difficulty-level overload: the sum Easy + Medium + Difficult, set by
        /// that overload rather than by any constructor.
        /// </summary>
        public int totalScore;
        public int Easy;
        public int Medium;
        public int Difficult;
        public int level;

        public Record(string name, int score, int prestigePoints, int easy, int medium, int difficult)
        {
            this.score = score;
            this.name = name;
            this.prestigePoints = prestigePoints;
            this.Easy = easy;
            this.Medium = medium;
            this.Difficult = difficult;
        }

        public Record(string name, int score, int level, string gameth)
        {
            this.score = score;
            this.name = name;
            this.level = level;
            this.storedgametheme = gameth;
        }

        public Record(string name, int score, int level)
        {
            this.score = score;
            this.name = name;
            this.level = level;
        }

    }

    /// <summary>
    /// The table as parallel arrays: row i is PlayerName[i], Score[i], Level[i] and so on, and a
    /// null PlayerName marks an empty row. XmlSerializer writes these public fields, so this layout
    /// is also the file format.
    /// </summary>
    public struct HighScoreData
    {
        public string[] PlayerName;
        public int[] Score;
        public int[] Level;
        public string[] GameThemes;
        public int[] Easy;
        public int[] Medium;
        public int[] Difficult;
        public int[] Difficulty;
        /// <summary>
        /// Number of rows; the loops run to Count, not to the array lengths.
        /// </summary>
        public int Count;
        /// <summary>
        /// Allocated with 20 entries regardless of count and indexed by level in GetBestTime and
        /// SetNewBestTime.
        /// </summary>
        public long[] GlobalBestTime;
        /// <summary>
        /// Private scratch list for ToArray; XmlSerializer skips private fields, so it is not
        /// saved.
        /// </summary>
        List<string> data;

        public HighScoreData(int count)
        {
            PlayerName = new string[count];
            Score = new int[count];
            Level = new int[count];
            GameThemes = new string[count];
            Difficulty = new int[count];
            Easy = new int[count];
            Medium = new int[count];
            Difficult = new int[count];
            GlobalBestTime = new long[20];
            data = null;
            Count = count;
        }

        /// <summary>
        /// Returns one "name score level" string per non-empty row, in row order; a table with no
        /// names yields an empty array.
        /// </summary>
        public string[] ToArray()
        {
            data = new List<string>();
            for (int i = 0; i < Count; i++)
            {
                if (PlayerName[i] != null)
                    data.Add(PlayerName[i] + " " + Score[i] + " " + Level[i]);
            }
            return data.ToArray();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                // Difficulty holds an int that is cast to DifficultyLevel for display.
                if (PlayerName[i] != null)
                    sb.AppendLine(PlayerName[i] + " " + Score[i] + " Level" + Level[i] + " " + ((DifficultyLevel)Difficulty[i]).ToString());
            }

            return sb.ToString();
        }
    }
    
    public class HighScores : IDisposable
    {
        #region Fields
        static string fullpath;
        static FileStream stream;
        int index;
        static bool playerExists;
        static Dictionary<int, string> lstNames = new Dictionary<int, string>();
        /// <summary>
        /// Scratch list shared by every SaveHighScore overload; each one clears it first, so it
        /// holds only the latest merge.
        /// </summary>
        static List<Record> lstRecords = new List<Record>();
        /// <summary>
        /// Name of the file in the container; the static load and save methods use the same
        /// literal.
        /// </summary>
        readonly string HighScoresFilename = "highscores.lst";
        #endregion

        /// <summary>
        /// Opens the container synchronously: it starts the asynchronous open, blocks on the wait
        /// handle until that completes, then ends the call and closes the handle. The caller owns
        /// the returned container and must dispose it.
        /// </summary>
        public static StorageContainer OpenContainer (StorageDevice storageDevice ,string saveGameName)
        {
            IAsyncResult asyncResult = storageDevice.BeginOpenContainer(saveGameName, null, null);
            asyncResult.AsyncWaitHandle.WaitOne();

            StorageContainer tContainer = storageDevice.EndOpenContainer(asyncResult);

            asyncResult.AsyncWaitHandle.Close ();

            return tContainer;
        }


        /// <summary>
        /// count sets the row count only when a new table is built; a loaded file keeps the Count
        /// it was saved with.
        /// </summary>
        public HighScores(int count, StorageDevice device)
        {
            if (device != null && device.IsConnected)
            {
                try
                {
                    StorageContainer container = OpenContainer(device, "AlienHideout");
                    // The open container is handed to LevelManager before the file check.
                    LevelManager.container = container;

                    // When the file is missing, a new table is seeded from ProfileData but not
                    // written; it reaches disk only when SaveHighScores is called.
                    if (!container.FileExists(HighScoresFilename))
                    {
                        HighScoreData HighScoreData = new HighScoreData(count);

                        if (GlobalVariablePool.KeyExists("ProfileData"))
                        {
                            ProfileData ProfileData = (ProfileData)GlobalVariablePool.GetValue("ProfileData");

                            for (int i = 0; i < HighScoreData.Count; i++)
                            {
                                // Slot i is copied only when ProfileData has at least i + 1 names;
                                // e.g. count 5 with 3 names fills slots 0 to 2 and leaves 3 and 4
                                // empty. Level starts at 0 here, while LoadDeafultPlayerData
                                // copies Achievement.
                                if (!(ProfileData.PlayerName.Count < i + 1))
                                {
                                    HighScoreData.PlayerName[i] = ProfileData.PlayerName[i];
                                    HighScoreData.Score[i] = ProfileData.Score[i];
                                    HighScoreData.Level[i] = 0;
                                    HighScoreData.Difficulty[i] = ProfileData.DifficultyLevel[i];
                                    HighScoreData.GameThemes[i] = ProfileData.StoredTheme[i];
                                    HighScoreData.Easy[i] = 0;
                                    HighScoreData.Medium[i] = 0;
                                    HighScoreData.Difficult[i] = 0;
                                }
                                else
                                {
                                    HighScoreData.PlayerName[i] = null;
                                    HighScoreData.Score[i] = 0;
                                    HighScoreData.Level[i] = 0;
                                    HighScoreData.Difficulty[i] = 0;
                                    HighScoreData.Easy[i] =0 ;
                                    HighScoreData.Medium[i] =0;
                                    HighScoreData.Difficult[i] = 0;
                                }
                            }
                        }

                        GlobalVariablePool.Add<HighScoreData>("HighScoreData", HighScoreData);

                        container.Dispose();
                    }
                    else
                    {
                        // Disposed first because LoadHighScores opens its own container.
                        container.Dispose();
                        LoadHighScores(device);
                    }
                }
                catch (Exception)
                {
                    // Any failure while opening, checking or loading falls back to the
                    // ProfileData-based table.
                    LoadDeafultPlayerData(count);
                }
            }
            else
            {
                LoadDeafultPlayerData(count);
            }
        }

        /// <summary>
        /// Builds the table from ProfileData alone, with the constructor's slot rule but taking
        /// Level from Achievement; if ProfileData is not pooled, every row stays empty.
        /// </summary>
        public static void LoadDeafultPlayerData(int count)
        {
            HighScoreData HighScoreData = new HighScoreData(count);

            if (GlobalVariablePool.KeyExists("ProfileData"))
            {
                ProfileData ProfileData = (ProfileData)GlobalVariablePool.GetValue("ProfileData");

                for (int i = 0; i < HighScoreData.Count; i++)
                {
                    if (!(ProfileData.PlayerName.Count < i + 1))
                    {
                        HighScoreData.PlayerName[i] = ProfileData.PlayerName[i];
                        HighScoreData.Score[i] = ProfileData.Score[i];
                        HighScoreData.Level[i] = ProfileData.Achievement[i];
                        HighScoreData.GameThemes[i] = ProfileData.StoredTheme[i];
                        HighScoreData.Difficulty[i] = ProfileData.DifficultyLevel[i];
                        HighScoreData.Easy[i] = 0;
                        HighScoreData.Medium[i] = 0;
                        HighScoreData.Difficult[i] = 0;
                    }
                    else
                    {
                        HighScoreData.PlayerName[i] = null;
                        HighScoreData.Score[i] = 0;
                        HighScoreData.Level[i] = 0;
                        HighScoreData.Difficulty[i] = 0;
                        HighScoreData.Easy[i] = 0;
                        HighScoreData.Medium[i] = 0;
                        HighScoreData.Difficult[i] = 0;
                    }
                }
            }

            GlobalVariablePool.Add<HighScoreData>("HighScoreData", HighScoreData);
        }

        /// <summary>
        /// Finds the first row whose name equals Playername exactly and returns its Easy value, or
        /// 0 when no row matches; the three methods below use the same lookup on Medium, Difficult
        /// and Level.
        /// </summary>
        public static int GetCurrentMissionLevel(string Playername)
        {
            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            int index = HighScoreData.PlayerName.ToList().IndexOf(Playername);

            if (index == -1)
            {
                return 0;
            }
            else
                return HighScoreData.Easy[index];
        }

        public static int GetCurrentDeliveranceLevel(string Playername)
        {
            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            int index = HighScoreData.PlayerName.ToList().IndexOf(Playername);

            if (index == -1)
            {
                return 0;
            }
            else
                return HighScoreData.Medium[index];
        }

        public static int GetCurrentWeekendFunLevel(string Playername)
        {
            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            int index = HighScoreData.PlayerName.ToList().IndexOf(Playername);

            if (index == -1)
            {
                return 0;
            }
            else
                return HighScoreData.Difficult[index];
        }

        public static int GetCurrentAchievement(string Playername)
        {
            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            int index = HighScoreData.PlayerName.ToList().IndexOf(Playername);

            if (index == -1)
            {
                return 0;
            }
            else
                return HighScoreData.Level[index];
        }

        /// <summary>
        /// FileMode.Create replaces any existing file with the full pooled table. Every exception
        /// is caught and dropped, so the caller is not told about a failed save.
        /// </summary>
        public static void SaveHighScores(StorageDevice device)
        {
            try
            {
                using (StorageContainer container = OpenContainer(device, "AlienHideout"))
                using (Stream stream = container.OpenFile("highscores.lst", FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));

                    // Serialize the object.
                    serializer.Serialize(stream, (HighScoreData)GlobalVariablePool.GetValue("HighScoreData"));
                    stream.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exceptions here propagate to the constructor, which then falls back to
        /// LoadDeafultPlayerData.
        /// </summary>
        private static void LoadHighScores(StorageDevice device)
        {
            HighScoreData HighScoreData;

            using (StorageContainer container = OpenContainer(device, "AlienHideout"))
            using (Stream stream = container.OpenFile("highscores.lst", FileMode.Open))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));

                // Deserialize the object.
                HighScoreData = (HighScoreData)serializer.Deserialize(stream);

                GlobalVariablePool.Add<HighScoreData>("HighScoreData", HighScoreData);

                stream.Close();
            }
        }

        /// <summary>
        /// Score-based merge: every row, empty ones included, becomes a Record. The matching row
        /// gains the pooled "score" and keeps the higher of its level and currentlevel, and an
        /// unknown player is appended with that score.
        /// </summary>
        public static void SaveHighScore(string playerName, int currentlevel)
        {
            HighScoreData HighScoreData= (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            lstRecords.Clear();
            for (int i = 0; i < HighScoreData.Count; i++)
            {
                Record rRecord = new Record(HighScoreData.PlayerName[i], HighScoreData.Score[i], HighScoreData.Level[i]);
                if (rRecord.name == playerName)
                {
                    rRecord.score = rRecord.score + (int)GlobalVariablePool.GetValue("score");
                    if (rRecord.level < currentlevel)
                        rRecord.level = currentlevel;
                }
                lstRecords.Add(rRecord);
            }

            if (!YEngineUtilities.Exists(lstRecords, (r1) => r1.name == playerName))
            {
                Record rRecord = new Record(playerName, (int)GlobalVariablePool.GetValue("score"), currentlevel);
                lstRecords.Add(rRecord);
            }

            // Sorting ascending and then reversing puts the highest score first. E.g. rows A 100
            // and B 50, with B earning 70, become B 120 then A 100. List.Sort is not stable, so
            // equal scores have no fixed order.
            lstRecords.Sort(delegate(Record r1, Record r2) { return r1.score.CompareTo(r2.score); });
            lstRecords.Reverse();
            for (int i = 0; i < lstRecords.Count; i++)
            {
                // Only the first five slots are rewritten; slots past five keep their previous
                // contents.
                if (i < 5)
                {
                    HighScoreData.PlayerName[i] = lstRecords[i].name;
                    HighScoreData.Score[i] = lstRecords[i].score;
                    HighScoreData.Level[i] = lstRecords[i].level;
                    HighScoreData.Difficulty[i] = 0;
                }
            }

            GlobalVariablePool.SetValue("HighScoreData", HighScoreData);
        }

        /// <summary>
        /// level must be 0 to 19, the length of GlobalBestTime.
        /// </summary>
        public static long GetBestTime(int level)
        {
            return ((HighScoreData)GlobalVariablePool.GetValue("HighScoreData")).GlobalBestTime[level];
        }

        public static void SetNewBestTime(int level, long bestTime)
        {
            HighScoreData highScore = ((HighScoreData)GlobalVariablePool.GetValue("HighScoreData"));
            // The struct copy shares the array with the pooled value, so the element write lands
            // in that array; SetValue then stores the copy back.
            highScore.GlobalBestTime[level] = bestTime;
            GlobalVariablePool.SetValue("HighScoreData", highScore);
        }

        /// <summary>
        /// Difficulty-level merge: empty rows are skipped. The matching player's three levels are
        /// replaced by the given values, not kept at their maximum, and prestigePoints is added.
        /// Level[i] is read in as prestige points and written back from them, so in this mode the
        /// Level column holds prestige.
        /// </summary>
        public static void SaveHighScore(string playerName, int currentEasyLevel, int currentMediumLevel, int currentDifficultLevel, int prestigePoints)
        {
            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            lstRecords.Clear();
            for (int i = 0; i < HighScoreData.Count; i++)
            {
                if (HighScoreData.PlayerName[i] != null)
                {
                    Record rRecord = new Record(HighScoreData.PlayerName[i], HighScoreData.Score[i], HighScoreData.Level[i],
                    HighScoreData.Easy[i], HighScoreData.Medium[i], HighScoreData.Difficult[i]);
                    if (rRecord.name == playerName)
                    {
                        rRecord.Easy = currentEasyLevel;
                        rRecord.Medium = currentMediumLevel;
                        rRecord.Difficult = currentDifficultLevel;
                        rRecord.prestigePoints += prestigePoints;
                    }
                    // E.g. Easy 3, Medium 2 and Difficult 1 give totalScore 6, the sort key used
                    // below.
                    rRecord.totalScore = rRecord.Easy + rRecord.Medium + rRecord.Difficult;
                    lstRecords.Add(rRecord);
                }
            }

            if (!YEngineUtilities.Exists(lstRecords, (r1) => r1.name == playerName))
            {
                // A new player starts with score 0 and the given prestige.
                Record rRecord = new Record(playerName, 0, prestigePoints, currentEasyLevel, currentMediumLevel, currentDifficultLevel);
                rRecord.totalScore = currentEasyLevel + currentMediumLevel + currentDifficultLevel;
                lstRecords.Add(rRecord);
            }

            lstRecords.Sort(delegate(Record r1, Record r2) { return r1.totalScore.CompareTo(r2.totalScore); });
            lstRecords.Reverse();
            for (int i = 0; i < lstRecords.Count; i++)
            {
                if (i < 5)
                {
                    HighScoreData.PlayerName[i] = lstRecords[i].name;
                    HighScoreData.Score[i] = lstRecords[i].score;
                    HighScoreData.Level[i] = lstRecords[i].prestigePoints;
                    HighScoreData.Difficulty[i] = 0;
                    HighScoreData.Easy[i] = lstRecords[i].Easy;
                    HighScoreData.Medium[i] = lstRecords[i].Medium;
                    HighScoreData.Difficult[i] = lstRecords[i].Difficult;
                }
            }

            GlobalVariablePool.SetValue("HighScoreData", HighScoreData);
        }
        
        /// <summary>
        /// Merge for non-empty rows that overwrites: the matching player's level and score become
        /// currentLevel and zombiesKilled even when these are lower. The table is then ranked by
        /// level.
        /// </summary>
        public static void SaveHighScore(string playerName, int currentLevel, int zombiesKilled)
        {
            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            lstRecords.Clear();
            for (int i = 0; i < HighScoreData.Count; i++)
            {
                if (HighScoreData.PlayerName[i] != null)
                {
                    Record rRecord = new Record(HighScoreData.PlayerName[i], HighScoreData.Score[i], HighScoreData.Level[i]);
                    if (rRecord.name == playerName)
                    {
                        rRecord.level = currentLevel;
                        rRecord.score = zombiesKilled;
                    }
                    lstRecords.Add(rRecord);
                }
            }

            if (!YEngineUtilities.Exists(lstRecords, (r1) => r1.name == playerName))
            {
                Record rRecord = new Record(playerName, zombiesKilled, currentLevel);
                lstRecords.Add(rRecord);
            }

            lstRecords.Sort(delegate(Record r1, Record r2) { return r1.level.CompareTo(r2.level); });
            lstRecords.Reverse();
            for (int i = 0; i < lstRecords.Count; i++)
            {
                if (i < 5)
                {
                    HighScoreData.PlayerName[i] = lstRecords[i].name;
                    HighScoreData.Score[i] = lstRecords[i].score;
                    HighScoreData.Level[i] = lstRecords[i].level;
                }
            }

            GlobalVariablePool.SetValue("HighScoreData", HighScoreData);
        }

        /// <summary>
        /// Theme-aware merge: a row belongs to one name and theme pair, so one player can hold a
        /// row per theme. A matching pair keeps the higher level and adds zombiesKilled to its
        /// score.
        /// </summary>
        public static void SaveHighScore(string playerName, int currentLevel, int zombiesKilled, string gametheme)
        {
            bool isEqual = false;
            int check = 0;

            HighScoreData HighScoreData = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");

            lstRecords.Clear();
            for (int i = 0; i < HighScoreData.Count; i++)
            {
                if (HighScoreData.PlayerName[i] != null)
                {
                    Record rRecord = new Record(HighScoreData.PlayerName[i], HighScoreData.Score[i], HighScoreData.Level[i], HighScoreData.GameThemes[i]);
                    if (rRecord.name == playerName && rRecord.storedgametheme == gametheme)
                    {
                        if (currentLevel > rRecord.level)
                            rRecord.level = currentLevel;
                        rRecord.score += zombiesKilled;
                        rRecord.storedgametheme = gametheme;
                    }
                    lstRecords.Add(rRecord);
                }
            }

            // A player with no rows at all is appended here with this theme.
            if (!YEngineUtilities.Exists(lstRecords, (r1) => r1.name == playerName))
            {
                Record rRecord = new Record(playerName, zombiesKilled, currentLevel, gametheme);
                lstRecords.Add(rRecord);
            }

            // A player whose rows are all for other themes gets a new row for this theme. Once the
            // append above has run, such a row exists, so a call adds at most one row for the
            // pair.
            if (YEngineUtilities.Exists(lstRecords, (r1) => r1.name == playerName))
            {
                for (int i = 0; i < lstRecords.Count; i++)
                {
                    if (lstRecords[i].name == playerName && lstRecords[i].storedgametheme != gametheme)
                    {
                        isEqual = true;
                        check = check + 1;
                    }
                    if (lstRecords[i].name == playerName && lstRecords[i].storedgametheme == gametheme)
                    {
                        isEqual = false;
                        check = check + 1;
                    }
                }
                if (isEqual == true && !YEngineUtilities.Exists(lstRecords, (r1) => r1.name == playerName && r1.storedgametheme == gametheme))
                {
                    Record rRecord = new Record(playerName, zombiesKilled, currentLevel, gametheme);
                    lstRecords.Add(rRecord);
                    isEqual = false;
                    check = 0;
                }
                else
                {
                    isEqual = false;
                    check = 0;
                }
            }

            // Ranked by level, highest first, and up to ten rows are written back with their
            // themes.
            lstRecords.Sort(delegate(Record r1, Record r2) { return r1.level.CompareTo(r2.level); });
            lstRecords.Reverse();
            for (int i = 0; i < lstRecords.Count; i++)
            {
                if (i < 10)
                {
                    HighScoreData.PlayerName[i] = lstRecords[i].name;
                    HighScoreData.Score[i] = lstRecords[i].score;
                    HighScoreData.Level[i] = lstRecords[i].level;
                    HighScoreData.GameThemes[i] = lstRecords[i].storedgametheme;
                }
            }

            GlobalVariablePool.SetValue("HighScoreData", HighScoreData);
        }
        #region IDispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the static stream field if it has been set; the lock is taken on this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing)
                {
                    if (stream != null)
                        stream.Dispose();
                }
            }
        }
        #endregion
    }
}
