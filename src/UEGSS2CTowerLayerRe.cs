using LANRAREL.Common;

public class UEGSS2CTowerLayerRe : UEGSCmd
{
}
