// Stand-in for the Unity engine's input: keys, axes, touches and typed text as the host sets them for the coming frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304,
        JoystickButton12 = 342, JoystickButton13, JoystickButton14, JoystickButton15,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> taps = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static List<Touch> nextTouches = new List<Touch>();
        internal static string nextText = "";
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static List<Touch> touches = new List<Touch>();

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held.Concat(taps));
            taps.Clear();
            touches = nextTouches;
            nextTouches = new List<Touch>();
            inputString = nextText;
            nextText = "";
        }

        internal static void Reset()
        {
            held.Clear(); taps.Clear(); axes.Clear(); nextTouches.Clear(); touches.Clear(); now.Clear(); before.Clear();
            nextText = inputString = "";
        }

        public static bool GetKey(KeyCode key) { return now.Contains(key); }
        /// <summary>By the engine's key name: "joystick button N" is KeyCode.JoystickButtonN.</summary>
        public static bool GetKey(string name)
        {
            const string joystick = "joystick button ";
            // Any name that does not start with "joystick button " gives false here. Unity also
            // takes key names such as "space" and throws ArgumentException for a name it does not
            // know.
            return name.StartsWith(joystick) && GetKey((KeyCode)(330 + int.Parse(name.Substring(joystick.Length))));
        }
        public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return before.Contains(key) && !now.Contains(key); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static string inputString { get; private set; } = "";
        /// <summary>
        /// Clearing held keeps those keys released on every later frame until the host holds them
        /// again, whereas Unity's reset lasts only one frame.
        /// </summary>
        public static void ResetInputAxes() { axes.Clear(); held.Clear(); now.Clear(); }
    }
}
