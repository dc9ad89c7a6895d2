using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Sits on a shadow camera: the shadow manager that owns the camera, and whether it renders
    /// the base shadow or the second pass.
    /// </summary>
    public class ShadowBlurCamera : MonoBehaviour
    {
        public UEShadowManager _shadowManager;
        public bool isBase;
    }
}
