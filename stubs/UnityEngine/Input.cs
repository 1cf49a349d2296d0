// Stand-in for the Unity engine (UnityEngine): Input fed by the host (stand-in only: SetKey, TapKey, SetAxis), KeyCode, Touch. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
        JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
        JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        sealed class KeyState { public bool held; public int downFrame = -1, upFrame = -1, releaseAfter = -1; }
        static readonly Dictionary<KeyCode, KeyState> keys = new Dictionary<KeyCode, KeyState>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        static int NextFrame => EngineLoop.inFrame ? Time.frameCount : Time.frameCount + 1;

        // ---- stand-in only: the host feeds input between frames
        /// <summary>Press (held until released) or release a key.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            KeyState s = State(key);
            if (down && !s.held) { s.held = true; s.downFrame = NextFrame; s.releaseAfter = -1; }
            else if (!down && s.held) { s.held = false; s.upFrame = NextFrame; }
        }
        /// <summary>Key down for the next frame, released the frame after.</summary>
        public static void TapKey(KeyCode key)
        {
            KeyState s = State(key);
            s.held = true; s.downFrame = NextFrame; s.releaseAfter = s.downFrame;
        }
        public static void SetAxis(string name, float value)
        {
            bool was = axes.TryGetValue(name, out float old) && old != 0f;
            axes[name] = value;
            if (was != (value != 0f)) SetKeyOf(axisButtons, name, value != 0f);
        }
        static readonly Dictionary<string, KeyState> axisButtons = new Dictionary<string, KeyState>(StringComparer.OrdinalIgnoreCase);
        static void SetKeyOf(Dictionary<string, KeyState> d, string name, bool down)
        {
            if (!d.TryGetValue(name, out KeyState s)) d[name] = s = new KeyState();
            if (down) { s.held = true; s.downFrame = NextFrame; } else { s.held = false; s.upFrame = NextFrame; }
        }
        internal static void BeginFrame()
        {
            foreach (KeyState s in keys.Values)
                if (s.held && s.releaseAfter >= 0 && s.releaseAfter < Time.frameCount) { s.held = false; s.upFrame = Time.frameCount; s.releaseAfter = -1; }
        }
        internal static void ResetState() { keys.Clear(); axes.Clear(); axisButtons.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; }
        static KeyState State(KeyCode k) { if (!keys.TryGetValue(k, out KeyState s)) keys[k] = s = new KeyState(); return s; }

        // ---- Unity members
        public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out KeyState s) && s.held;
        public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out KeyState s) && s.held && s.downFrame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => keys.TryGetValue(key, out KeyState s) && !s.held && s.upFrame == Time.frameCount;
        public static bool GetKey(string name) => KeyNamed(name) is KeyCode k && GetKey(k);
        public static bool GetKeyDown(string name) => KeyNamed(name) is KeyCode k && GetKeyDown(k);
        public static bool GetKeyUp(string name) => KeyNamed(name) is KeyCode k && GetKeyUp(k);
        static KeyCode? KeyNamed(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            switch (name.ToLowerInvariant())
            {
                case "up": return KeyCode.UpArrow; case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow; case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return; case "esc": return KeyCode.Escape;
                case "left shift": return KeyCode.LeftShift; case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl; case "right ctrl": return KeyCode.RightControl;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            // An unknown name gives null, so the string overloads of GetKey, GetKeyDown and
            // GetKeyUp answer false. Unity throws an ArgumentException for a key name it does not
            // know.
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : (KeyCode?)null;
        }

        public static float GetAxis(string name)
        {
            if (axes.TryGetValue(name, out float v)) return v;
            // With no value set, Horizontal and Vertical jump straight to -1, 0 or 1 from the
            // arrow and WASD keys, and any other name gives 0. Unity smooths keyboard axes over
            // several frames and throws for an axis that is not set up.
            switch (name)
            {
                case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
                case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
            }
            return 0f;
        }
        // A named button is the key of that name, or an axis set to a non-zero value.
        static bool AxisHeld(string name) => axes.TryGetValue(name, out float v) && v != 0f;
        /// <summary>
        /// The name is read as a key name, so Input Manager buttons such as Jump or Fire1 do not
        /// map to their keys. An unknown name answers false where Unity throws.
        /// </summary>
        public static bool GetButton(string name) => AxisHeld(name) || GetKey(name);
        public static bool GetButtonDown(string name) => GetKeyDown(name) || axisButtons.TryGetValue(name, out KeyState s) && s.held && s.downFrame == Time.frameCount;
        public static bool GetButtonUp(string name) => GetKeyUp(name) || axisButtons.TryGetValue(name, out KeyState s) && !s.held && s.upFrame == Time.frameCount;

        /// <summary>
        /// Only ResetState writes this and acceleration, setting both to zero. Unity reports the
        /// pointer position and the accelerometer.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static Touch[] touches => new Touch[0];
        public static Vector3 acceleration { get; private set; }
    }
}
