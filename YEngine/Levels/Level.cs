#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework;
#endregion

namespace YEngine
{
    /// <summary>
    /// A level of the game: screen 0 is its loading screen, screen 1 the screen it is played on.
    /// The level manager makes screen 1 Visible and sets Initialized when the level is to start;
    /// the game clears Initialized once it has taken the level over.
    /// </summary>
    public class Level
    {
        #region Fields
        public string Name;
        public int Number;
        public Vector3 Position;
        public bool Initialized;
        public bool LevelThresholdReached;
        List<GameScreen> screens = new List<GameScreen>();
        #endregion

        public Level(string name, int number, Vector3 position)
        {
            Name = name;
            Number = number;
            Position = position;
            // The order is fixed: index 0 is the loading screen and index 1 the play screen. A
            // level named "Cave" gets "CaveLoading" and "CavePlay".
            screens.Add(new GameScreen(name + "Loading"));
            screens.Add(new GameScreen(name + "Play"));
        }

        /// <summary>
        /// Any index other than 0 or 1 throws ArgumentOutOfRangeException.
        /// </summary>
        public GameScreen this[int index]
        {
            get { return screens[index]; }
        }
    }
}
