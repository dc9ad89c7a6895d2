using LANRAREL.Common;

public class UEGSS2CEquipAdvanceRe : UEGSCmd
{
}
