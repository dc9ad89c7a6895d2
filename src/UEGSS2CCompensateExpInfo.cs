
/// <summary>
/// Declares no fields and overrides neither body method, so it adds nothing to the body.
/// </summary>
public class UEGSS2CCompensateExpInfo : UEGSCmd
{
}
