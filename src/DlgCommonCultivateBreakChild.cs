public class DlgCommonCultivateBreakChild : DlgChild
{
    public void ResetCultivateInfo(UECultivateInfo cultivateInfo)
    {
    }
}
