
/// <summary>
/// Has no fields and no body overrides; whatever it sends or reads comes from UEGSCmd alone.
/// </summary>
public class UEGSS2CPlayerCruiseEnd : UEGSCmd
{
}
