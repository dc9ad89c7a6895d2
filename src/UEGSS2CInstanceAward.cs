using LANRAREL.Common;

public class UEGSS2CInstanceAward : UEGSCmd
{
}
