using LANRAREL.Common;

public class UEGSS2CTeammatePos : UEGSCmd
{
}
