/// <summary>
/// One red packet of a list: its sender and its amount; mInfo is the packet it shows.
/// </summary>
public class DlgRedPacketDisplayCell : DlgGridCell
{
    public RedPacketInfo mInfo;

    public void Init(RedPacketInfo info)
    {
        mInfo = info;
        UILabel sender = GetCellComponent<UILabel>(0);
        UILabel amount = GetCellComponent<UILabel>(1);
        if (sender != null)
        {
            sender.text = info == null ? string.Empty : info.mSenderName;
        }
        if (amount != null)
        {
            amount.text = info == null ? string.Empty : info.mTotalAmout.ToString();
        }
    }
}
