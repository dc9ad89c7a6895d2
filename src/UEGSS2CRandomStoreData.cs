using LANRAREL.Common;

public class UEGSS2CRandomStoreData : UEGSCmd
{
}
