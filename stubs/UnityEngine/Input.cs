// Stand-in for Unity's Input (engine, plain stand-in): keys, pointer and touches, fed by the Player.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> release = new HashSet<KeyCode>();
        static bool mouseHeld;
        static bool mouseDown;
        static bool mouseUp;
        static Vector2 lastMouse;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        /// <summary>
        /// Only button 0 is tracked, so any other button is always false here, unlike Unity, which
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static int touchCount
        {
            get { return mouseHeld || mouseUp ? 1 : 0; }
        }

        /// <summary>
        /// The index is ignored and the mouse is always given back as the touch, even when
        /// touchCount is 0, unlike Unity, which throws for an index out of range.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            Vector2 p = mousePosition;
            return new Touch { position = p, deltaPosition = p - lastMouse, phase = mouseDown ? TouchPhase.Began : mouseUp ? TouchPhase.Ended : TouchPhase.Moved };
        }

        // The Player's `key` command: down for one frame, up the next.
        public static void PressKey(KeyCode key)
        {
            release.Add(key);
        }

        // The Player's `mouse x y [down|up]` command.
        public static void SetMouse(float x, float y, bool? pressed)
        {
            lastMouse = mousePosition;
            mousePosition = new Vector3(x, y, 0f);
            if (pressed == true && !mouseHeld)
            {
                mouseHeld = mouseDown = true;
            }
            else if (pressed == false && mouseHeld)
            {
                mouseHeld = false;
                mouseUp = true;
            }
        }

        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(release);
            release.Clear();
            mouseDown = mouseUp = false;
            lastMouse = mousePosition;
        }

        internal static void Reset()
        {
            up.Clear();
            release.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
        }
    }
}
