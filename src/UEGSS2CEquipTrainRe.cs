using LANRAREL.Common;

public class UEGSS2CEquipTrainRe : UEGSCmd
{
}
