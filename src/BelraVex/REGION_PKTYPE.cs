namespace BelraVex
{
    /// <summary>
    /// PK rule of a scene region.
    /// </summary>
    public enum REGION_PKTYPE
    {
        TRADE_UNIONS,
        TRADE_DINNER,
    }
}
