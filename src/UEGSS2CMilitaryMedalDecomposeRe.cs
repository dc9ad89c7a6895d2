using LANRAREL.Common;

public class UEGSS2CMilitaryMedalDecomposeRe : UEGSCmd
{
}
