using LANRAREL.Common;

public class UEGSS2CBloodBuffBuy : UEGSCmd
{
}
