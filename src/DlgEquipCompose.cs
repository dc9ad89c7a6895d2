public class DlgEquipCompose : DlgPanel
{
    public void ComposeResult(int equip_tid)
    {
    }
}
