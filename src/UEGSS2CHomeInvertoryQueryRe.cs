using LANRAREL.Common;

public class UEGSS2CHomeInvertoryQueryRe : UEGSCmd
{
}
