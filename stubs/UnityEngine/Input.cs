// Stand-in for UnityEngine.Input and Touch (Unity engine): touches and keys come from Input.SetTouches / Input.SetKeyDown,
// stand-in-only calls for the launcher or a test; the mouse follows the first touch as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int keysFrame = -1;

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount { get { return current.Length; } }

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        public static Touch GetTouch(int index) { return current[index]; }

        // stand-in only: the touches the device reports from now on, until changed (none: SetTouches())
        public static void SetTouches(params Touch[] touches) { current = touches ?? new Touch[0]; }

        // stand-in only: the key reads as pressed during the next frame (or the current one, if called inside it)
        public static void SetKeyDown(KeyCode key)
        {
            if (keysFrame != Time.frameCount) keysDown.Clear();
            keysDown.Add(key);
            keysFrame = Time.frameCount;
        }

        static bool KeyIsDown(KeyCode key)
        {
            return keysDown.Contains(key) && (keysFrame == Time.frameCount || keysFrame == Time.frameCount - 1);
        }

        public static bool GetKeyDown(KeyCode key) { return KeyIsDown(key); }

        public static Vector3 mousePosition { get { return current.Length > 0 ? (Vector3)current[0].position : Vector3.zero; } }

        public static bool GetMouseButton(int button) { return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended; }

        internal static void ResetInput()
        {
            current = new Touch[0];
            keysDown.Clear();
            keysFrame = -1;
            multiTouchEnabled = true;
        }
    }
}
