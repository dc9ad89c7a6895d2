using LANRAREL.Common;

public class UEGSS2CTaskDeliverExp : UEGSCmd
{
}
