using LANRAREL.Common;

public class UEGSS2CInstanceItemDrop : UEGSCmd
{
}
