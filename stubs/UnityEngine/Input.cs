// Stand-in for Unity's Input (UnityEngine), not the real engine. State is set by EngineHost.Tap/Drag/PressKey for exactly their frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>One pointer: mouse button 0 and touch 0 together.</summary>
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
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        /// <summary>1 from the press frame to the release frame included.</summary>
        public static int touchCount => held || up ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { fingerId = 0, position = pointer, deltaPosition = delta, phase = phase };
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// GetKey reads the same per-frame set as GetKeyDown, so it is true only on the press
        /// frame, unlike Unity, where it stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
    }
}
