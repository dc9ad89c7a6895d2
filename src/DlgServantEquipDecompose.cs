public class DlgServantEquipDecompose : DlgPanel
{
    public void DecomposeRe()
    {
    }
}
