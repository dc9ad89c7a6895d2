namespace BelraVex
{
    /// <summary>
    /// Shapes of a collide wall record.
    /// </summary>
    public enum COLLIDE_SHAPE
    {
        COLLIDE_WALL,
        COLLIDE_BOX,
        COLLIDE_CLINDER,
    }
}
