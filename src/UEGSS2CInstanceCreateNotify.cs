using LANRAREL.Common;

public class UEGSS2CInstanceCreateNotify : UEGSCmd
{
}
