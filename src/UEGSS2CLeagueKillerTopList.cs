using LANRAREL.Common;

public class UEGSS2CLeagueKillerTopList : UEGSCmd
{
}
