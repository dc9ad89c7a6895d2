using LANRAREL.Common;

public class UEGSS2CHostLeaveSanctuary : UEGSCmd
{
}
