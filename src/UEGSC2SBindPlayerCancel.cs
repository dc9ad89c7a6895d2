
/// <summary>
/// Command 47 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SBindPlayerCancel : UEGSCmd
{
    public const ushort CMD_ID = 47;

    public UEGSC2SBindPlayerCancel() : base(CMD_ID)
    {
    }
}
