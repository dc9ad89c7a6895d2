using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// How the terrain's collider lines are drawn for debugging, and where they were drawn last.
    /// </summary>
    public class UETerrainDebugParam
    {
        public float Size = 10.0f;
        public float Width = 0.05f;
        public Color Color = Color.green;
        public Vector3 _DebugOldPos = Vector3.zero;
    }
}
