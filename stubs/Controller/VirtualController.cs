// Stand-in for the Xbox 360 controller (a device): a virtual game controller made with SDL2's virtual joystick,
// which MonoGame's GamePad reports as a real controller (PlayerIndex.One when it is the first one).
// Driven from code (tests) or from an input script named by ALIENHIDEOUT_PAD.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XboxController
{
    /// <summary>
    /// A virtual Xbox controller. Attach it after the Game is constructed (SDL is initialised then).
    /// </summary>
    public class VirtualController : GameComponent
    {
        #region SDL2

        const string Sdl = "SDL2";

        [StructLayout(LayoutKind.Sequential)]
        struct SDL_VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtualEx(ref SDL_VirtualJoystickDesc desc);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate int RumbleCallback(IntPtr userdata, ushort low, ushort high);

        const int AxisLeftX = 0, AxisLeftY = 1, AxisRightX = 2, AxisRightY = 3, AxisTriggerLeft = 4, AxisTriggerRight = 5;

        /// <summary>XNA button -> SDL_CONTROLLER_BUTTON_* (triggers are axes, see SetTriggers).</summary>
        static readonly Dictionary<Buttons, int> buttonMap = new Dictionary<Buttons, int>
        {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.X, 2 }, { Buttons.Y, 3 },
            { Buttons.Back, 4 }, { Buttons.BigButton, 5 }, { Buttons.Start, 6 },
            { Buttons.LeftStick, 7 }, { Buttons.RightStick, 8 },
            { Buttons.LeftShoulder, 9 }, { Buttons.RightShoulder, 10 },
            { Buttons.DPadUp, 11 }, { Buttons.DPadDown, 12 }, { Buttons.DPadLeft, 13 }, { Buttons.DPadRight, 14 }
        };

        static VirtualController()
        {
            // MonoGame loads SDL2 under its Linux file name; bind "SDL2" to that same library.
            NativeLibrary.SetDllImportResolver(typeof(VirtualController).Assembly, delegate(string name, Assembly assembly, DllImportSearchPath? path)
            {
                IntPtr handle;
                if (name == Sdl && RuntimeInformation.IsOSPlatform(OSPlatform.Linux) &&
                    NativeLibrary.TryLoad("libSDL2-2.0.so.0", assembly, path, out handle))
                {
                    return handle;
                }
                return IntPtr.Zero;
            });
        }

        #endregion

        #region Fields

        int deviceIndex = -1;
        IntPtr joystick;
        float leftTrigger, rightTrigger;
        readonly List<KeyValuePair<double, string[]>> script = new List<KeyValuePair<double, string[]>>();
        int nextLine;
        /// <summary>SDL may call it after a test's controller is gone: one static callback, the controller by a weak handle.</summary>
        static readonly RumbleCallback rumble = OnRumble;
        GCHandle self;

        #endregion

        /// <summary>
        /// Makes the controller and attaches it.
        /// </summary>
        public VirtualController(Game game)
            : base(game)
        {
            self = GCHandle.Alloc(this, GCHandleType.Weak);
            Attach();
        }

        public bool IsAttached { get { return joystick != IntPtr.Zero; } }

        /// <summary>Speeds of the two vibration motors (0..1) as the game last set them (SDL rumble).</summary>
        public float LeftMotor { get; private set; }
        public float RightMotor { get; private set; }

        #region Attach / detach

        /// <summary>
        /// Plugs the controller in (its state starts at rest).
        /// </summary>
        public void Attach()
        {
            if (IsAttached)
            {
                return;
            }
            SDL_VirtualJoystickDesc desc = new SDL_VirtualJoystickDesc();
            desc.version = 1;   // SDL_VIRTUAL_JOYSTICK_DESC_VERSION
            desc.type = 1;      // SDL_JOYSTICK_TYPE_GAMECONTROLLER
            desc.naxes = 6;
            desc.nbuttons = 15;
            desc.Rumble = Marshal.GetFunctionPointerForDelegate(rumble);
            desc.userdata = GCHandle.ToIntPtr(self);
            deviceIndex = SDL_JoystickAttachVirtualEx(ref desc);
            if (deviceIndex < 0)
            {
                throw new InvalidOperationException("SDL could not attach a virtual controller.");
            }
            joystick = SDL_JoystickOpen(deviceIndex);
            SetTriggers(0, 0);
        }

        /// <summary>
        /// Unplugs the controller.
        /// </summary>
        public void Detach()
        {
            if (!IsAttached)
            {
                return;
            }
            SDL_JoystickClose(joystick);
            SDL_JoystickDetachVirtual(deviceIndex);
            joystick = IntPtr.Zero;
            deviceIndex = -1;
        }

        #endregion

        #region Input

        /// <summary>
        /// Holds the buttons down (LeftTrigger/RightTrigger pull the trigger fully).
        /// </summary>
        public void Press(Buttons buttons)
        {
            SetButtons(buttons, true);
        }

        /// <summary>
        /// Lets the buttons go.
        /// </summary>
        public void Release(Buttons buttons)
        {
            SetButtons(buttons, false);
        }

        /// <summary>
        /// Left stick, each axis -1..1 (+Y is up, as in XNA).
        /// </summary>
        public void SetLeftStick(Vector2 position)
        {
            SetAxis(AxisLeftX, position.X);
            SetAxis(AxisLeftY, -position.Y);
        }

        /// <summary>
        /// Right stick, each axis -1..1 (+Y is up, as in XNA).
        /// </summary>
        public void SetRightStick(Vector2 position)
        {
            SetAxis(AxisRightX, position.X);
            SetAxis(AxisRightY, -position.Y);
        }

        /// <summary>
        /// Triggers, each 0..1.
        /// </summary>
        public void SetTriggers(float left, float right)
        {
            leftTrigger = left;
            rightTrigger = right;
            // SDL maps a virtual controller's trigger axis from its full range onto 0..32767.
            SetAxis(AxisTriggerLeft, MathHelper.Clamp(left, 0, 1) * 2 - 1);
            SetAxis(AxisTriggerRight, MathHelper.Clamp(right, 0, 1) * 2 - 1);
        }

        static int OnRumble(IntPtr userdata, ushort low, ushort high)
        {
            VirtualController controller = GCHandle.FromIntPtr(userdata).Target as VirtualController;
            if (controller != null)
            {
                controller.LeftMotor = low / 65535f;
                controller.RightMotor = high / 65535f;
            }
            return 0;
        }

        void SetButtons(Buttons buttons, bool down)
        {
            foreach (KeyValuePair<Buttons, int> pair in buttonMap)
            {
                if ((buttons & pair.Key) != 0 && IsAttached)
                {
                    SDL_JoystickSetVirtualButton(joystick, pair.Value, (byte)(down ? 1 : 0));
                }
            }
            if ((buttons & (Buttons.LeftTrigger | Buttons.RightTrigger)) != 0)
            {
                SetTriggers((buttons & Buttons.LeftTrigger) != 0 ? (down ? 1 : 0) : leftTrigger,
                    (buttons & Buttons.RightTrigger) != 0 ? (down ? 1 : 0) : rightTrigger);
            }
        }

        void SetAxis(int axis, float value)
        {
            if (IsAttached)
            {
                SDL_JoystickSetVirtualAxis(joystick, axis, (short)Math.Round(MathHelper.Clamp(value, -1, 1) * 32767));
            }
        }

        #endregion

        #region Script

        /// <summary>
        /// If ALIENHIDEOUT_PAD names a file, makes a controller that plays that script and adds it to game.Components.
        /// Script lines: "seconds action [args]"; action is a Buttons name (pressed for 0.15 s), "hold NAME",
        /// "release NAME", "leftstick x y", "rightstick x y", "triggers l r", "detach" or "attach"; '#' starts a comment.
        /// </summary>
        public static VirtualController AttachFromEnvironment(Game game)
        {
            string file = Environment.GetEnvironmentVariable("ALIENHIDEOUT_PAD");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return null;
            }
            VirtualController controller = new VirtualController(game);
            controller.LoadScript(File.ReadAllLines(file));
            game.Components.Add(controller);
            return controller;
        }

        void LoadScript(string[] lines)
        {
            foreach (string rawLine in lines)
            {
                string line = rawLine.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                double time = double.Parse(words[0], CultureInfo.InvariantCulture);
                string[] action = words[1..];
                Buttons button;
                if (action.Length == 1 && Enum.TryParse(action[0], true, out button))
                {
                    script.Add(new KeyValuePair<double, string[]>(time, new[] { "hold", action[0] }));
                    script.Add(new KeyValuePair<double, string[]>(time + 0.15, new[] { "release", action[0] }));
                }
                else
                {
                    script.Add(new KeyValuePair<double, string[]>(time, action));
                }
            }
            // Stable sort by time: lines due together keep their order.
            KeyValuePair<double, string[]>[] sorted = script.ToArray();
            script.Clear();
            script.AddRange(System.Linq.Enumerable.OrderBy(sorted, line => line.Key));
        }

        /// <summary>
        /// Plays the script lines that are due (time since the game started).
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            while (nextLine < script.Count && script[nextLine].Key <= gameTime.TotalGameTime.TotalSeconds)
            {
                Perform(script[nextLine++].Value);
            }
        }

        void Perform(string[] action)
        {
            Func<int, float> number = i => float.Parse(action[i], CultureInfo.InvariantCulture);
            switch (action[0].ToLowerInvariant())
            {
                case "hold": Press(Enum.Parse<Buttons>(action[1], true)); break;
                case "release": Release(Enum.Parse<Buttons>(action[1], true)); break;
                case "leftstick": SetLeftStick(new Vector2(number(1), number(2))); break;
                case "rightstick": SetRightStick(new Vector2(number(1), number(2))); break;
                case "triggers": SetTriggers(number(1), number(2)); break;
                case "detach": Detach(); break;
                case "attach": Attach(); break;
                default: throw new FormatException("Unknown pad script action: " + string.Join(" ", action));
            }
        }

        #endregion
    }
}
