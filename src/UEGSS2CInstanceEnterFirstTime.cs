using LANRAREL.Common;

public class UEGSS2CInstanceEnterFirstTime : UEGSCmd
{
}
