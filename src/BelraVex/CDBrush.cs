namespace BelraVex
{
    /// <summary>
    /// A convex collision brush of a terrain cell, known by its bounding box.
    /// </summary>
    public class CDBrush
    {
        public CDBrush()
        {
            BoundAABB = new AABB();
        }

        public AABB BoundAABB { get; set; }
    }
}
