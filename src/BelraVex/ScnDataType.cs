namespace BelraVex
{
    /// <summary>
    /// Kinds of scene data records.
    /// </summary>
    public enum ScnDataType
    {
        SDT_BEZIER,
        SDT_REGION,
        SDT_MONSTER,
        SDT_SERVNPC,
        SDT_MINE,
        SDT_DYNOBJ,
        SDT_ROUTING,
    }
}
