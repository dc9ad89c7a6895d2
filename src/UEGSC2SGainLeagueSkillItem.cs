/// <summary>
/// Command 119 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SGainLeagueSkillItem : UEGSCmd
{
    public const ushort CMD_ID = 119;

    public UEGSC2SGainLeagueSkillItem() : base(CMD_ID)
    {
    }
}
