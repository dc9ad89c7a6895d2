/// <summary>
/// The unlocking of bag slots: how many slots are left to unlock.
/// </summary>
public class DlgInventoryUnlock : DlgPanel
{
    public UILabel _leftLabel;

    public void InitData(int leftSlots)
    {
        if (_leftLabel != null)
        {
            _leftLabel.text = leftSlots.ToString();
        }
    }
}
