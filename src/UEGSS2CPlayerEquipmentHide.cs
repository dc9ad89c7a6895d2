
/// <summary>
/// Has no fields and no overrides, so its body handling is UEGSCmd's alone.
/// </summary>
public class UEGSS2CPlayerEquipmentHide : UEGSCmd
{
}
