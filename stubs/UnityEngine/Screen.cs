// Stand-in for the Unity engine's Screen: a fixed 1280 x 720 screen at 96 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static float dpi
        {
            get { return 96f; }
        }
    }
}
