namespace BelraVex
{
    /// <summary>
    /// How an editor shows a property.
    /// </summary>
    public enum UEPropertyShowType
    {
        ReadOnly,
        ModelSkinBoneName,
    }
}
