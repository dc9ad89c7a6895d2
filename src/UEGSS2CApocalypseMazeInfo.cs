using LANRAREL.Common;

public class UEGSS2CApocalypseMazeInfo : UEGSCmd
{
}
