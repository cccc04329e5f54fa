// Stand-in for UnityEngine.Input and Touch (Unity engine): touches come from Input.SetTouches, a stand-in-only call for
// the launcher or a test; the mouse follows the first touch as on a phone; no keyboard, so no key reads as pressed.
// Stand-in only too: Hittable, the scene objects a touch can hit (what the launcher's screen lists).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended = 3 }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount { get { return current.Length; } }

        public static Touch GetTouch(int index) { return current[index]; }

        // stand-in only: the touches the device reports from now on, until changed (none: SetTouches())
        public static void SetTouches(params Touch[] touches) { current = touches ?? new Touch[0]; }

        // stand-in only: the objects with an enabled collider, active in the scene (a raycast's candidates)
        public static GameObject[] Hittable()
        {
            var list = new System.Collections.Generic.List<GameObject>();
            foreach (Collider c in Collider.all)
                if (c.enabled && !c.destroyed && c.gameObject != null && c.gameObject.activeInHierarchy && !list.Contains(c.gameObject)) list.Add(c.gameObject);
            return list.ToArray();
        }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static Vector3 mousePosition { get { return current.Length > 0 ? (Vector3)current[0].position : Vector3.zero; } }

        internal static void ResetInput()
        {
            current = new Touch[0];
            multiTouchEnabled = true;
        }
    }
}
