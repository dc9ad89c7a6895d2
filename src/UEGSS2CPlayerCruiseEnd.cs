using LANRAREL.Common;

public class UEGSS2CPlayerCruiseEnd : UEGSCmd
{
}
