using LANRAREL.Common;

public class UEGSS2CTeamMemberPickup : UEGSCmd
{
}
