using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A patch of grass in the scene; a skill that hits near it bends it through the grass
    /// combine manager, which needs its mesh, material and place.
    /// </summary>
    public class UEScnGrass : UEScnSkillAffectedObjBase
    {
        public bool IsActive()
        {
            return gameObject.activeSelf;
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Within radius of center on the ground plane.
        /// </summary>
        public bool IsInRange(Vector3 center, float radius)
        {
            Vector3 delta = transform.position - center;
            delta.y = 0.0f;
            return delta.sqrMagnitude <= radius * radius;
        }

        public Material GetGrassMaterial()
        {
            MeshRenderer render = GetComponent<MeshRenderer>();
            return render == null ? null : render.sharedMaterial;
        }

        public override Material GetMaterial()
        {
            return GetGrassMaterial();
        }

        /// <summary>
        /// Fills combine with the grass mesh placed where the grass stands.
        /// </summary>
        public void CombineGrassMesh(ref CombineInstance combine)
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            combine.mesh = filter == null ? null : filter.sharedMesh;
            combine.transform = transform.localToWorldMatrix;
        }
    }
}
