using LANRAREL.Common;

public class UEGSS2CPlayerTransformInstResult : UEGSCmd
{
}
