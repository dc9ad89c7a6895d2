public class DlgWingRefinement : DlgPanel
{
    public bool CheckNeedToSave(NextOperationAfterGiveUpSaveResult switchTab, int arg1, int arg2)
    {
        return false;
    }

    public void InitWingDisPlayType(WING_UI_TYPE wing, bool arg1)
    {
    }

    public enum NextOperationAfterGiveUpSaveResult
    {
        SwitchTab,
    }

    public void OnWingQuenchReCmd(UEGSS2CWingQuenchRe cmd)
    {
    }

    public void OnWingQuenchResultConfirmCmd(UEGSS2CWingQuenchResultConfirmRe cmd)
    {
    }

    public void SelectWing(int curSelWingID)
    {
    }

    public void UpdateLeftScroll()
    {
    }
}
