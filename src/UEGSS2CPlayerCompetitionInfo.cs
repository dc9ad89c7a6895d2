
/// <summary>
/// Declares no fields and overrides neither body method, so only UEGSCmd's own behaviour applies.
/// </summary>
public class UEGSS2CPlayerCompetitionInfo : UEGSCmd
{
}
