// Stand-in for UnityEngine.Input: keys, mouse and touches as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static bool[] s_MouseButtons = new bool[3];
        static Vector3 s_MousePosition = Vector3.zero;
        static Touch[] s_Touches = new Touch[0];

        public static bool GetKey(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < s_MouseButtons.Length && s_MouseButtons[button];
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                s_Keys.Add(key);
            else
                s_Keys.Remove(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            s_MouseButtons[button] = down;
        }

        public static void SetMousePosition(Vector3 position)
        {
            s_MousePosition = position;
        }

        /// <summary>Sets the touches held this frame, in screen pixels; none lifts them all.</summary>
        public static void SetTouches(params Vector2[] positions)
        {
            s_Touches = new Touch[positions.Length];
            for (int i = 0; i < positions.Length; i++)
                s_Touches[i] = new Touch { position = positions[i] };
        }
    }
}
