// Stand-in for the Unity engine's Collider: there is no physics, so it only marks the object.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
