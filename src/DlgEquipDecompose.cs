public class DlgEquipDecompose : DlgPanel
{
    public void DeComposeResult(int products)
    {
    }
}
