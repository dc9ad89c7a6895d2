
/// <summary>
/// Command 56 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SHomeInteractionEnd : UEGSCmd
{
    public const ushort CMD_ID = 56;

    public UEGSC2SHomeInteractionEnd() : base(CMD_ID)
    {
    }
}
