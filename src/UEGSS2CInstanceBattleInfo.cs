using LANRAREL.Common;

public class UEGSS2CInstanceBattleInfo : UEGSCmd
{
}
