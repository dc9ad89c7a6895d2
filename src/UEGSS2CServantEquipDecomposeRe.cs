using LANRAREL.Common;

public class UEGSS2CServantEquipDecomposeRe : UEGSCmd
{
}
