using LANRAREL.Common;

public class UEGSS2CExchangeLimitItemInfo : UEGSCmd
{
}
