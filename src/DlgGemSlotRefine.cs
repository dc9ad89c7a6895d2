public class DlgGemSlotRefine : DlgPanel
{
    public void RefineResult(UEGSS2CRefineResult cmd)
    {
    }
}
