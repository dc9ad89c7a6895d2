namespace BelraVex
{
    /// <summary>
    /// Actor entity types the engine layer tells apart; ACTOR_PLAYER is the host player, who gets
    /// the real-time shadow.
    /// </summary>
    public enum UEActorType
    {
        ACTOR_NONE = 0,
        ACTOR_PLAYER = 1,
    }
}
