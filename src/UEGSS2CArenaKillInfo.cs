using LANRAREL.Common;

public class UEGSS2CArenaKillInfo : UEGSCmd
{
}
