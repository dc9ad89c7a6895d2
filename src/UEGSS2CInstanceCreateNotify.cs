
/// <summary>
/// Declares a command that adds no fields and overrides neither body method.
/// </summary>
public class UEGSS2CInstanceCreateNotify : UEGSCmd
{
}
