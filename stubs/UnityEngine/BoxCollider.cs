// Stand-in for the Unity engine's BoxCollider: no physics; it only marks the object.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
    }
}
