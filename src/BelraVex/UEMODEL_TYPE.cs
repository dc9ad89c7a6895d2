namespace BelraVex
{
    /// <summary>
    /// Parts of a model that load on their own; each value is also a bit of the actor's skip flags.
    /// </summary>
    public enum UEMODEL_TYPE
    {
        NONE,
        ENTITY,
        SKIN,
        SKIN_LOAD,
        ATTACH,
    }
}
