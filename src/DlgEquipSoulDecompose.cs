public class DlgEquipSoulDecompose : DlgPanel
{
    public void DecomposeRe()
    {
    }
}
