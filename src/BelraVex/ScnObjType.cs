namespace BelraVex
{
    /// <summary>
    /// Kinds of scene objects the scene keeps by id.
    /// </summary>
    public enum ScnObjType
    {
        SOT_COLLIDE,
    }
}
