// Stand-in for the Unity engine's SkinnedMeshRenderer: keeps its mesh; bounds come from it; draws nothing.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        protected override Mesh BoundsMesh
        {
            get { return sharedMesh; }
        }
    }
}
