
/// <summary>
/// Command 52 with no fields of its own beyond its id.
/// </summary>
public class UEGSC2SGetLeagueSkillItemInfo : UEGSCmd
{
    public const ushort CMD_ID = 52;

    public UEGSC2SGetLeagueSkillItemInfo() : base(CMD_ID)
    {
    }
}
