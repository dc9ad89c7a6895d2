namespace BelraVex
{
    /// <summary>
    /// Channels an entity plays its actions on; one action plays per channel.
    /// </summary>
    public enum UEACTIONLAYER
    {
        STANDBY_LAYER,
        MOVE_LAYER,
        SKILL_LAYER,
        DEATH_LAYER,
    }
}
