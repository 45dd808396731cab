#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace YEngine
{
    /// <summary>
    /// One game pad, read once a frame by the Engine, remembering the last frame,
    /// and its two vibration motors.
    /// </summary>
    public class GamepadDevice
    {
        #region Fields
        /// <summary>
        /// Trigger values run from 0 to 1. Exactly 0.5 does not count as down.
        /// </summary>
        const float TriggerThreshold = 0.5f;
        PlayerIndex playerIndex;
        GamePadState state;
        GamePadState lastState;

        /// <summary>Speed of the low-frequency (left) motor, as last set.</summary>
        public float leftMotor;
        /// <summary>Speed of the high-frequency (right) motor, as last set.</summary>
        public float rightMotor;
        /// <summary>True between PauseVibration and ResumeVibration.</summary>
        public bool vibrationPaused;
        #endregion

        #region Properties
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        public GamePadState State
        {
            get { return state; }
        }

        public bool IsConnected
        {
            get { return state.IsConnected; }
        }

        public Vector2 LeftStickPosition
        {
            get { return state.ThumbSticks.Left; }
        }
        #endregion

        public GamepadDevice(PlayerIndex index)
        {
            playerIndex = index;
            state = GamePad.GetState(index);
            // lastState starts equal to state, so a button already held at construction does not
            // register as pressed in the first frame.
            lastState = state;
        }

        /// <summary>
        /// Reads the pad; called by the Engine once each frame.
        /// </summary>
        public void Update()
        {
            // The copy must come before the read. Two Updates in one frame lose a press edge.
            lastState = state;
            state = GamePad.GetState(playerIndex);
        }

        /// <summary>
        /// True while the button (or stick direction / trigger) is held.
        /// </summary>
        public bool IsButtonDown(Buttons button)
        {
            return IsDown(state, button);
        }

        /// <summary>
        /// True in the frame the button went down (down now, up last frame).
        /// </summary>
        public bool WasButtonPressed(Buttons button)
        {
            // True for one Update only. A press between two Update calls that is released before
            // the second is never seen.
            return IsDown(state, button) && !IsDown(lastState, button);
        }

        /// <summary>
        /// GamePadState.IsButtonDown, with the triggers counted as buttons
        /// past half-way as in XNA (MonoGame's state leaves them out).
        /// </summary>
        static bool IsDown(GamePadState padState, Buttons button)
        {
            if (button == Buttons.LeftTrigger)
                return padState.Triggers.Left > TriggerThreshold;
            if (button == Buttons.RightTrigger)
                return padState.Triggers.Right > TriggerThreshold;
            return padState.IsButtonDown(button);
        }

        #region Vibration
        /// <summary>
        /// Sets both motors; while paused only the values are kept.
        /// </summary>
        public void SetVibration(float left, float right)
        {
            leftMotor = left;
            rightMotor = right;
            // The stored values are not clamped. Only what is sent to the pad is clamped, so 1.5
            // vibrates at 1 and is kept as 1.5.
            if (!vibrationPaused)
                GamePad.SetVibration(playerIndex, MathHelper.Clamp(left, 0f, 1f), MathHelper.Clamp(right, 0f, 1f));
        }

        public void PauseVibration()
        {
            vibrationPaused = true;
            // Stops the motors but leaves leftMotor and rightMotor as they were, so
            // ResumeVibration can restore them.
            GamePad.SetVibration(playerIndex, 0f, 0f);
        }

        public void ResumeVibration()
        {
            // The flag must be cleared before SetVibration is called, or SetVibration would only
            // store the values.
            vibrationPaused = false;
            SetVibration(leftMotor, rightMotor);
        }
        #endregion
    }
}
