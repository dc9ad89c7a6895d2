using LANRAREL.Common;

public class UEGSS2CApocalypseMazeDrop : UEGSCmd
{
}
