using LANRAREL.Common;

public class UEGSS2CHostStopAttack : UEGSCmd
{
}
