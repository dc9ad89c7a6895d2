using LANRAREL.Common;

public class UEGSS2CInstanceCreateAsk : UEGSCmd
{
}
