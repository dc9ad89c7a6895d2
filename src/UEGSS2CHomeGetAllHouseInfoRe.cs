using LANRAREL.Common;

public class UEGSS2CHomeGetAllHouseInfoRe : UEGSCmd
{
}
