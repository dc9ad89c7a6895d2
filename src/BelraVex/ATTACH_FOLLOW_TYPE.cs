namespace BelraVex
{
    /// <summary>
    /// How an attachment follows its new hang point.
    /// </summary>
    public enum ATTACH_FOLLOW_TYPE
    {
        NONE,
        FLOAT,
    }
}
