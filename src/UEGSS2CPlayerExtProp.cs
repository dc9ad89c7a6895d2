using LANRAREL.Common;

public class UEGSS2CPlayerExtProp : UEGSCmd
{
}
