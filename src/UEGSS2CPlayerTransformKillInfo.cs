using LANRAREL.Common;

public class UEGSS2CPlayerTransformKillInfo : UEGSCmd
{
}
