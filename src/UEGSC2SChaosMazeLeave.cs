
/// <summary>
/// Command 35 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SChaosMazeLeave : UEGSCmd
{
    public const ushort CMD_ID = 35;

    public UEGSC2SChaosMazeLeave() : base(CMD_ID)
    {
    }
}
