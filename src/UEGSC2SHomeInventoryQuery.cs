
/// <summary>
/// Command 55 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SHomeInventoryQuery : UEGSCmd
{
    public const ushort CMD_ID = 55;

    public UEGSC2SHomeInventoryQuery() : base(CMD_ID)
    {
    }
}
