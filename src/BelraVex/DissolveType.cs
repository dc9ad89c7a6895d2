namespace BelraVex
{
    /// <summary>
    /// Patterns of the dissolve material effect.
    /// </summary>
    public enum DissolveType
    {
        Diffuse,
    }
}
