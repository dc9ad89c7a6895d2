using LANRAREL.Common;

public class UEGSS2CInstanceEnterResult : UEGSCmd
{
}
