
/// <summary>
/// An empty command type: it adds no fields and overrides nothing from UEGSCmd.
/// </summary>
public class UEGSS2CServantPayback : UEGSCmd
{
}
