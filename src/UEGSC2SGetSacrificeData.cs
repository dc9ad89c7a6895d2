
/// <summary>
/// Command 51 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SGetSacrificeData : UEGSCmd
{
    public const ushort CMD_ID = 51;

    public UEGSC2SGetSacrificeData() : base(CMD_ID)
    {
    }
}
