using LANRAREL.Common;

public class UEGSS2CTowerRe : UEGSCmd
{
}
