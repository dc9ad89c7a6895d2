using LANRAREL.Common;

public class UEGSS2CPlayerInfoForObserve : UEGSCmd
{
}
