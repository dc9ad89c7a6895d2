
/// <summary>
/// Declares no fields and overrides nothing, so all its behavior comes from UEGSCmd.
/// </summary>
public class UEGSS2CPlayerTransformKillInfo : UEGSCmd
{
}
