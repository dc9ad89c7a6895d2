public class DlgEquipAdvance : DlgPanel
{
    public void OnCmdAdvance(UEGSS2CEquipAdvanceRe info)
    {
    }

    public void OnCmdTrainStar(UEGSS2CEquipTrainRe info)
    {
    }
}
