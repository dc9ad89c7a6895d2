/// <summary>
/// Composing equipment: the server's answer shows the name of the equipment made.
/// </summary>
public class DlgEquipCompose : DlgPanel
{
    public UILabel _resultLabel;

    public void ComposeResult(int equip_tid)
    {
        if (_resultLabel != null)
        {
            _resultLabel.text = UEDataUtil.GetItemName(equip_tid);
        }
    }
}
