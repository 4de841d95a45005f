// Stand-in for Unity's Input: mouse button 0 (the primary touch) and key releases, fed frame by frame by the host through Player.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool held;
        private static bool down, up;
        private static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>
        /// Only button 0 is tracked, so any other button always gives false here, while Unity also
        /// reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void NextFrame(Vector2 position, bool pressed, HashSet<KeyCode> released)
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
            mousePosition = position;
            keysUp = released;
        }

        internal static void Reset()
        {
            held = down = up = false;
            mousePosition = Vector3.zero;
            keysUp = new HashSet<KeyCode>();
            multiTouchEnabled = true;
        }
    }
}
