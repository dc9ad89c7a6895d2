using LANRAREL.Common;

public class UEGSS2CLEAGUE_FREEWAR_SELF : UEGSCmd
{
}
