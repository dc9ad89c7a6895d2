
/// <summary>
/// Command 41 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SClearFatigue : UEGSCmd
{
    public const ushort CMD_ID = 41;

    public UEGSC2SClearFatigue() : base(CMD_ID)
    {
    }
}
