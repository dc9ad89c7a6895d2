using LANRAREL.Common;

public class UEGSS2CSendDetailFightValue : UEGSCmd
{
}
