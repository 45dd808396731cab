#region Using Directives
using System.Collections.Generic;
#endregion

namespace YEngine
{
    /// <summary>
    /// Difficulty a score was made at (stored as int in HighScoreData.Difficulty).
    /// </summary>
    public enum DifficultyLevel
    {
        /// <summary>
        /// Stored as an int (Easy 0, Medium 1, Difficult 2), so reordering changes the meaning of
        /// saved scores.
        /// </summary>
        Easy,
        Medium,
        Difficult
    }

    /// <summary>
    /// The players' saved profile: one entry per player in each list.
    /// </summary>
    public class ProfileData
    {
        /// <summary>
        /// Index i of every list belongs to the same player.
        /// </summary>
        public List<string> PlayerName = new List<string>();
        public List<int> Score = new List<int>();
        public List<int> DifficultyLevel = new List<int>();
        public List<int> Achievement = new List<int>();
        public List<string> StoredTheme = new List<string>();
    }
}
