// Stand-in for the Unity engine's Space: world or self coordinates.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }
}
