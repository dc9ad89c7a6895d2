using LANRAREL.Common;

public class UEGSS2CUnselect : UEGSCmd
{
}
