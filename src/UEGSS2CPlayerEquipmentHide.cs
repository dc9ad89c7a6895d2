using LANRAREL.Common;

public class UEGSS2CPlayerEquipmentHide : UEGSCmd
{
}
