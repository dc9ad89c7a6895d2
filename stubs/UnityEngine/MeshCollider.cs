// Stand-in for the Unity engine's MeshCollider: no physics; it only marks the object.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
