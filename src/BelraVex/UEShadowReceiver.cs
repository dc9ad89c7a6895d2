using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Marks scene geometry that shadows fall on; it is known to the receiver manager while
    /// enabled.
    /// </summary>
    public class UEShadowReceiver : MonoBehaviour
    {
        public void OnEnable()
        {
            UEShadowReceiverMan.Add(this);
        }

        public void OnDisable()
        {
            UEShadowReceiverMan.Remove(this);
        }

        public Mesh GetMesh()
        {
            SkinnedMeshRenderer skin = GetComponent<SkinnedMeshRenderer>();
            if (skin != null)
            {
                return skin.sharedMesh;
            }
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter == null ? null : filter.sharedMesh;
        }

        public bool isSkinRender()
        {
            return GetComponent<SkinnedMeshRenderer>() != null;
        }
    }
}
