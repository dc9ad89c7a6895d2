using LANRAREL.Common;

public class UEGSS2CHomeGetMaidRe : UEGSCmd
{
}
