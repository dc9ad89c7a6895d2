
/// <summary>
/// Command with id 4 and no fields, so only the id is sent.
/// </summary>
public class UEGSC2SUnselect : UEGSCmd
{
    public const ushort CMD_ID = 4;

    public UEGSC2SUnselect() : base(CMD_ID)
    {
    }
}
