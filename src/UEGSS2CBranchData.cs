using LANRAREL.Common;

public class UEGSS2CBranchData : UEGSCmd
{
}
