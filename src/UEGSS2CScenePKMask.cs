using LANRAREL.Common;

public class UEGSS2CScenePKMask : UEGSCmd
{
}
