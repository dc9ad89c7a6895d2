using LANRAREL.Common;

public class UEGSS2CMountEquipEmpowerResult : UEGSCmd
{
}
