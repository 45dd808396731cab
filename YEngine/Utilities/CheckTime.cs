namespace YEngine
{
    /// <summary>
    /// An interval timer on the game clock (Engine.GameTime).
    /// </summary>
    public class CheckTime
    {
        #region Fields
        /// <summary>
        /// Set to true to restart the timer at the next CheckTimeCounter.
        /// </summary>
        public bool timeFlagStart = true;
        bool running;
        double startSeconds;
        #endregion

        /// <summary>
        /// True once each time the given seconds have passed since the timer
        /// started or last returned true.
        /// </summary>
        public bool CheckTimeCounter(float seconds)
        {
            double now = Engine.GameTime.TotalGameTime.TotalSeconds;
            // The first call, and the first call after Reset, start timing from now. Such a call
            // returns true only if seconds is 0 or less.
            if (timeFlagStart || !running)
            {
                startSeconds = now;
                timeFlagStart = false;
                running = true;
            }

            if (now - startSeconds >= seconds)
            {
                // Restarting from now drops any lateness. Each interval can run up to a frame
                // long, and the error adds up.
                startSeconds = now;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restarts the timer at the next CheckTimeCounter.
        /// </summary>
        public void Reset()
        {
            timeFlagStart = true;
        }
    }
}
