public class DlgEquipSoulReinforce : DlgPanel
{
    public void ReinforceRe(int packType, int index)
    {
    }
}
