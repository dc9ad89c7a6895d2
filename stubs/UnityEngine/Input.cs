// Stand-in for the Unity engine's Input: there is no touch screen, so no touches; the keys are those the player's key command holds down for a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount
        {
            get { return 0; }
        }

        private static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        // Holds the key down, or lets it go.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                sDown.Add(key);
            else
                sDown.Remove(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return sDown.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return sDown.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
        }
    }
}
