using LANRAREL.Common;

public class UEGSS2CLuckyDrawResult : UEGSCmd
{
}
