namespace BelraVex
{
    /// <summary>
    /// Kinds of one-shot sounds.
    /// </summary>
    public enum UE_SOUND_TYPE
    {
        SOUND_UI,
        SOUND_ACTION,
        SOUND_QUEST,
    }
}
