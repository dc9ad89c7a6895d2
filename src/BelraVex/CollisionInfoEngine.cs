namespace BelraVex
{
    /// <summary>
    /// What the collision of the engine layer reports about a trace.
    /// </summary>
    public class CollisionInfoEngine
    {
        /// <summary>
        /// Kinds of planes a brush trace clips on, as bits of BrushTraceInfo.HitFlags.
        /// </summary>
        public enum CLIP_PLANE_TYPE
        {
            BRUSH_CLIP_PLANE = 0x1,
        }
    }
}
