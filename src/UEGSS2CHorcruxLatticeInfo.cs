using LANRAREL.Common;

public class UEGSS2CHorcruxLatticeInfo : UEGSCmd
{
}
