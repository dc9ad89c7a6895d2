using LANRAREL.Common;

public class UEGSS2CBloodArenaPASSDATA : UEGSCmd
{
}
