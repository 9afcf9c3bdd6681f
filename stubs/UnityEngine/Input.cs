// Stand-in for UnityEngine.Input: keys, mouse and touches as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static Dictionary<KeyCode, int> s_KeyDownFrames = new Dictionary<KeyCode, int>();
        static bool[] s_MouseButtons = new bool[3];
        static Vector3 s_MousePosition = Vector3.zero;
        static Touch[] s_Touches = new Touch[0];

        /// <summary>True only in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_Keys.Contains(key) && s_KeyDownFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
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
            {
                // A key pressed between frames is down in the coming one.
                if (s_Keys.Add(key))
                    s_KeyDownFrames[key] = Time.frameCount + 1;
            }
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
