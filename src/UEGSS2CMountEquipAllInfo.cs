using LANRAREL.Common;

public class UEGSS2CMountEquipAllInfo : UEGSCmd
{
}
