/// <summary>
/// Takes today's league award: the league skill items of the host's caste.
/// </summary>
public class UEGSC2SGainLeagueSkillItem : UEGSCmd
{
    public const ushort CMD_ID = 119;

    public UEGSC2SGainLeagueSkillItem() : base(CMD_ID)
    {
    }
}
