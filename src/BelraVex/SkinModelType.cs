namespace BelraVex
{
    /// <summary>
    /// Which skins of a model a skin call changes.
    /// </summary>
    public enum SkinModelType
    {
        All,
    }
}
