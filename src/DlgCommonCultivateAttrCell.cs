public class DlgCommonCultivateAttrCell : DlgGridCell
{
    public void InitAttr(UECultivateInfo.CultivateAttr index)
    {
    }

    public bool IsOpen;

    public void PlayEffect()
    {
    }

    public void RefreshStarView()
    {
    }
}
