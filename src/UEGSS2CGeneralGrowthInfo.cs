using LANRAREL.Common;

public class UEGSS2CGeneralGrowthInfo : UEGSCmd
{
}
