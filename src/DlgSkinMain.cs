public class DlgSkinMain : DlgPanel
{
    public void FocusFlashTab()
    {
    }
}
