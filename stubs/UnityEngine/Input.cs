// Stand-in for the Unity engine's Input: there is no touch screen, so no touches.
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
        }
    }
}
