
/// <summary>
/// Declares a command with no fields of its own and no body overrides.
/// </summary>
public class UEGSS2CHostLeaveSanctuary : UEGSCmd
{
}
