// Stand-in for Unity's Input (UnityEngine), not the real engine. State is set by EngineHost.Tap/Drag/PressKey for exactly their frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
    }

    public static class Input
    {
        static Vector2 pointer, delta;
        static bool held, down, up;
        static TouchPhase phase;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        internal static void SetPointer(Vector2 p, Vector2 d, TouchPhase ph)
        {
            pointer = p; delta = d; phase = ph;
            down = ph == TouchPhase.Began; up = ph == TouchPhase.Ended;
            held = ph != TouchPhase.Ended;
        }
        internal static void EndFrame()
        {
            if (up) { up = false; held = false; }
            if (held) phase = TouchPhase.Stationary;
            down = false; delta = Vector2.zero;
            keysDown.Clear();
        }
        internal static void ResetState() { pointer = delta = Vector2.zero; held = down = up = false; keysDown.Clear(); }

        public static Vector3 mousePosition => new Vector3(pointer.x, pointer.y, 0);
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && (held || up);
        public static int touchCount => held || up ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { fingerId = 0, position = pointer, rawPosition = pointer, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKeyDown(string name) => false;
        public static bool GetKey(string name) => false;
        public static bool GetButtonDown(string name) => false;
        public static bool GetButton(string name) => false;
        public static bool GetButtonUp(string name) => false;
        public static float GetAxis(string name) => 0f;
        public static float GetAxisRaw(string name) => 0f;
        public static bool anyKey => held || keysDown.Count > 0;
        public static bool anyKeyDown => down || keysDown.Count > 0;
        public static Vector3 acceleration => Vector3.zero;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}
