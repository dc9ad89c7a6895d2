namespace BelraVex
{
    /// <summary>
    /// Shapes of a scene region.
    /// </summary>
    public enum REGION_SHAPE
    {
        SHAPE_RECT,
        SHAPE_CIRCLE,
        SHAPE_POLYGON,
    }
}
