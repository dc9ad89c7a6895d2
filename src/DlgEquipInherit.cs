public class DlgEquipInherit : DlgPanel
{
    public void InheritBack(bool arg0, bool arg1, int main_equip_index, int assist_equip_index)
    {
    }

    public void PackItemSwap(IVTR_TYPE location1, int index1, IVTR_TYPE location2, int index2)
    {
    }
}
