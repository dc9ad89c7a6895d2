using LANRAREL.Common;

public class UEGSS2CPlayerInstanceInfo : UEGSCmd
{
}
