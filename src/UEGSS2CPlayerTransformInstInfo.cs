using LANRAREL.Common;

public class UEGSS2CPlayerTransformInstInfo : UEGSCmd
{
}
