// Stand-in for the Unity engine's GUIStyleState.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
