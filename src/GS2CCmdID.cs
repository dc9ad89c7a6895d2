/// <summary>
/// Ids of game-server commands that the client builds for itself (UENPC.GenNPCInfo0).
/// </summary>
public static class GS2CCmdID
{
    public const ushort GSSC_CMD_NPC_INFO_00 = LANRAREL.GS_SID.NPC_INFO_0;
}
