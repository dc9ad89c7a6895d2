// Stand-in for the Unity engine's GUI: immediate-mode drawing, which draws nothing here; the labels
// of the last OnGUI pass are kept, so the player can print them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static readonly List<string> sLabels = new List<string>();

        public static Color color { get; set; } = Color.white;

        public static List<string> FrameLabels
        {
            get { return sLabels; }
        }

        internal static void BeginFrame()
        {
            sLabels.Clear();
        }

        public static void Label(Rect position, string text)
        {
            sLabels.Add(text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            sLabels.Add(text);
        }
    }
}
