
/// <summary>
/// Declares no fields and no overrides, so everything it does comes from UEGSCmd.
/// </summary>
public class UEGSS2CTeamMemberPickup : UEGSCmd
{
}
