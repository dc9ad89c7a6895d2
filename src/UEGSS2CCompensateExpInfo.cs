using LANRAREL.Common;

public class UEGSS2CCompensateExpInfo : UEGSCmd
{
}
