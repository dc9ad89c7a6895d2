
/// <summary>
/// Command with id 39 and no fields, so only the id is sent.
/// </summary>
public class UEGSC2SPlayerPlaying : UEGSCmd
{
    public const ushort CMD_ID = 39;

    public UEGSC2SPlayerPlaying() : base(CMD_ID)
    {
    }
}
