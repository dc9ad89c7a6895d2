using LANRAREL.Common;

public class UEGSS2CAccountReputation : UEGSCmd
{
}
