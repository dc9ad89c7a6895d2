/// <summary>
/// The NPC service the host is using: the NPC it talks to, closed once the host walks away from
/// it.
/// </summary>
public class UEService
{
    // How far the host may be from the NPC, in metres.
    public const float MAX_DIST = 6.0f;

    public long NPCID { get; private set; }

    public void Begin(long npcId)
    {
        NPCID = npcId;
    }

    public void End()
    {
        NPCID = 0;
    }

    public void Tick(uint deltime)
    {
        if (NPCID == 0)
            return;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UENPC npc = UEGlobal.GetNPC(NPCID);
        if (host == null || npc == null || (npc.GetPos() - host.GetPos()).magnitude > MAX_DIST)
            End();
    }
}
