
/// <summary>
/// Command 54 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SHomeKickOut : UEGSCmd
{
    public const ushort CMD_ID = 54;

    public UEGSC2SHomeKickOut() : base(CMD_ID)
    {
    }
}
