
/// <summary>
/// Command 34 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SLeaveInstance : UEGSCmd
{
    public const ushort CMD_ID = 34;

    public UEGSC2SLeaveInstance() : base(CMD_ID)
    {
    }
}
