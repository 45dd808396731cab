namespace YEngine
{
    /// <summary>
    /// One screen of a level: the game draws and updates what belongs to it while it is Visible.
    /// </summary>
    public class GameScreen
    {
        #region Fields
        public string Name;
        /// <summary>
        /// False until set. SetupEngine makes the background screen Visible.
        /// </summary>
        public bool Visible;
        #endregion

        public GameScreen(string name)
        {
            Name = name;
        }
    }
}
