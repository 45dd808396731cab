#region Using Directives
using Microsoft.Xna.Framework.Input;
#endregion

namespace YEngine
{
    /// <summary>
    /// The keyboard, read once a frame by the Engine, remembering the last frame.
    /// </summary>
    public class KeyboardDevice
    {
        #region Fields
        KeyboardState state;
        KeyboardState lastState;
        #endregion

        public KeyboardDevice()
        {
            state = Keyboard.GetState();
            // lastState equals state at first, so keys held at construction are not reported as
            // newly pressed.
            lastState = state;
        }

        /// <summary>
        /// Reads the keyboard; called by the Engine once each frame.
        /// </summary>
        public void Update()
        {
            // Copy before read. A second Update in one frame would hide this frame's presses.
            lastState = state;
            state = Keyboard.GetState();
        }

        /// <summary>
        /// True while the key is held down.
        /// </summary>
        public bool IsKeyDown(Keys key)
        {
            return state.IsKeyDown(key);
        }

        /// <summary>
        /// True in the frame the key went down (down now, up last frame).
        /// </summary>
        public bool WasKeyPressed(Keys key)
        {
            // Only the frame of the press returns true. Holding the key returns false afterwards.
            return state.IsKeyDown(key) && lastState.IsKeyUp(key);
        }
    }
}
