namespace BelraVex
{
    /// <summary>
    /// What a region event does to a dynamic building.
    /// </summary>
    public enum DYNAMIC_BUILDING_EVENT_TYPE
    {
        DYN_DISSOLVE,
        DYN_ANTISOLVENT,
        DYN_FADEIN,
        DYN_FADEOUT,
        DYN_ANIMATION,
    }
}
