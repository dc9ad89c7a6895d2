namespace BelraVex
{
    /// <summary>
    /// What an NPC generator creates.
    /// </summary>
    public enum NpcCreateType
    {
        Npc,
        Monster,
    }
}
