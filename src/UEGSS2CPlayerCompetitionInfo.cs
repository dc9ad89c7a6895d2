using LANRAREL.Common;

public class UEGSS2CPlayerCompetitionInfo : UEGSCmd
{
}
