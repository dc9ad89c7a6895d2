/// <summary>
/// A red packet grabbed: the amount received.
/// </summary>
public class DlgRedPacketGrab : DlgPanel
{
    public UILabel _amountLabel;

    public void SetSendAmout(int received_amout)
    {
        if (_amountLabel != null)
        {
            _amountLabel.text = received_amout.ToString();
        }
    }
}
