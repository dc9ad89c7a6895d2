
/// <summary>
/// Command with id 40 and no fields, so only the id is sent.
/// </summary>
public class UEGSC2STimeCheck : UEGSCmd
{
    public const ushort CMD_ID = 40;

    public UEGSC2STimeCheck() : base(CMD_ID)
    {
    }
}
