namespace BelraVex
{
    /// <summary>
    /// Entity types of player entities; the host's equals UEActorType.ACTOR_PLAYER.
    /// </summary>
    public enum ENTTTY_ARTIST_TYPE
    {
        UEENTITY_HOST_ARTIST = 1,
        UEENTITY_PLAYER_ARTIST = 2,
    }
}
