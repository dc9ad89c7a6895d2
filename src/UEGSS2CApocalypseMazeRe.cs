using LANRAREL.Common;

public class UEGSS2CApocalypseMazeRe : UEGSCmd
{
}
