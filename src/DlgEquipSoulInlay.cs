public class DlgEquipSoulInlay : DlgPanel
{
    public void InlayRe(int index)
    {
    }

    public void RemoveRe(int index)
    {
    }

    public void SelectEquip(int slotNum)
    {
    }
}
