using LANRAREL.Common;

public class UEGSS2CHomeVistorGatherResult : UEGSCmd
{
}
