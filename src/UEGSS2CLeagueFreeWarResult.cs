using LANRAREL.Common;

public class UEGSS2CLeagueFreeWarResult : UEGSCmd
{
}
