using LANRAREL.Common;

public class UEGSS2CPlayerInstanceTimesData : UEGSCmd
{
}
