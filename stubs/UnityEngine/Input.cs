// Stand-in for Unity's Input: the host sets touches, keys, named buttons, axes, the mouse and the joystick names
// before each frame; "down" and "up" compare with the previous frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B = 98, D = 100, S = 115, W = 119, X = 120, Y = 121,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, Menu = 319, Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> before = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] currentTouches = new Touch[0];
        static string[] joysticks = new string[0];

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
            axes.Clear();
            currentTouches = new Touch[0];
            joysticks = new string[0];
            mousePosition = Vector3.zero;
        }

        internal static void EndFrame() { before = new HashSet<string>(held); }

        // ----- host members -----

        public static void SetKey(KeyCode key, bool down) { Set("key:" + key, down); }

        public static void SetButton(string buttonName, bool down) { Set("button:" + buttonName, down); }

        public static void SetMouseButton(int button, bool down) { Set("mouse:" + button, down); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void SetTouches(params Touch[] touchList) { currentTouches = touchList; }

        public static void SetJoystickNames(params string[] names) { joysticks = names; }

        static void Set(string id, bool down)
        {
            if (down) held.Add(id);
            else held.Remove(id);
        }

        // ----- engine members -----

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches { get { return currentTouches.ToArray(); } }

        public static int touchCount { get { return currentTouches.Length; } }

        public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }

        public static bool GetKeyUp(KeyCode key) { return Up("key:" + key); }

        /// <summary>
        /// A button name that was never set reads as not held here. Unity throws an
        /// ArgumentException for a button or axis that is not defined in the input settings.
        /// GetAxisRaw below gives 0 for an axis that was never set, where Unity would throw.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains("button:" + buttonName); }

        public static bool GetButtonDown(string buttonName) { return Down("button:" + buttonName); }

        public static bool GetButtonUp(string buttonName) { return Up("button:" + buttonName); }

        public static bool GetMouseButton(int button) { return held.Contains("mouse:" + button); }

        public static bool GetMouseButtonDown(int button) { return Down("mouse:" + button); }

        public static bool GetMouseButtonUp(int button) { return Up("mouse:" + button); }

        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        public static string[] GetJoystickNames() { return joysticks.ToArray(); }

        static bool Down(string id) { return held.Contains(id) && !before.Contains(id); }

        static bool Up(string id) { return !held.Contains(id) && before.Contains(id); }
    }
}
