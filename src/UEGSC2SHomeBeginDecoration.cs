
/// <summary>
/// Command 3002 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SHomeBeginDecoration : UEGSCmd
{
    public const ushort CMD_ID = 3002;

    public UEGSC2SHomeBeginDecoration() : base(CMD_ID)
    {
    }
}
