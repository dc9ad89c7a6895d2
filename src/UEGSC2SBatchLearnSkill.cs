
/// <summary>
/// Command 7 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SBatchLearnSkill : UEGSCmd
{
    public const ushort CMD_ID = 7;

    public UEGSC2SBatchLearnSkill() : base(CMD_ID)
    {
    }
}
