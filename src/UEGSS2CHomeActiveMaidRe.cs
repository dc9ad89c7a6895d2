
/// <summary>
/// Declares a command with no fields and no body overrides of its own.
/// </summary>
public class UEGSS2CHomeActiveMaidRe : UEGSCmd
{
}
