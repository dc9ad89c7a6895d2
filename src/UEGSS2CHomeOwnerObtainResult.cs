using LANRAREL.Common;

public class UEGSS2CHomeOwnerObtainResult : UEGSCmd
{
}
