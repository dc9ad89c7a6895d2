// Stand-in for the Unity engine's MeshRenderer: draws the MeshFilter's mesh, which here is nothing.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
