// Stand-in for Unity's immediate-mode GUI: GUI.Label, GUIStyle and TextAnchor (engine, plain stand-in).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
    }

    // Immediate-mode drawing: no pixels; the texts that this frame's OnGUI labels draw are kept.
    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Drawn.Add(text);
        }
    }
}
