// Stand-in for the Unity engine's CombineInstance: one mesh part and its matrix for Mesh.CombineMeshes.
namespace UnityEngine
{
    public struct CombineInstance
    {
        private Matrix4x4 m_Transform;
        private bool m_TransformSet;

        public Mesh mesh { get; set; }

        public int subMeshIndex { get; set; }

        public Matrix4x4 transform
        {
            get { return m_TransformSet ? m_Transform : Matrix4x4.identity; }
            set { m_Transform = value; m_TransformSet = true; }
        }
    }
}
