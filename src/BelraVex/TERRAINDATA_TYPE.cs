namespace BelraVex
{
    /// <summary>
    /// Kinds of terrain data records; each is one bit, so a ray trace can name several.
    /// </summary>
    public enum TERRAINDATA_TYPE
    {
        DATA = 0x1,
        CONVEX_DATA = 0x2,
        DYN_CONVEX_DATA = 0x4,
        CONVEX_HULL = 0x8,
        THRUST_COLLID = 0x10,
        COLLIDE_WALL = 0x20,
    }
}
