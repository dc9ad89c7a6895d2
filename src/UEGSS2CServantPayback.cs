using LANRAREL.Common;

public class UEGSS2CServantPayback : UEGSCmd
{
}
