using LANRAREL.Common;

public class UEGSS2CTaskDeliverReputation : UEGSCmd
{
}
