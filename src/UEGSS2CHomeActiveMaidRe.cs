using LANRAREL.Common;

public class UEGSS2CHomeActiveMaidRe : UEGSCmd
{
}
