/// <summary>
/// The record of a red packet: its sender, how many of it are taken, the luckiest receiver, and
/// one line a receiver with the amount taken.
/// </summary>
public class DlgRedPacketReceiver : DlgChild
{
    /// <summary>
    /// Labels for the sender, the taken-over-total count and the luckiest receiver, plus the list
    /// of receivers.
    /// </summary>
    public UILabel _senderLabel;
    public UILabel _countLabel;
    public UILabel _luckyLabel;
    public DlgScrollView _receiverView;

    /// <summary>
    /// The record from the last successful Init. OnReceiverCellCreate reads its receiver list, so
    /// this must be set before the view builds cells.
    /// </summary>
    private RedPacketReceivedInfo mReceivedInfo;

    public void Init(RedPacketInfo info)
    {
        // Without a record nothing changes, and the labels keep the previous packet's text.
        if (info == null || info.mReceivedInfo == null)
        {
            return;
        }
        mReceivedInfo = info.mReceivedInfo;
        if (_senderLabel != null)
        {
            _senderLabel.text = info.mSenderName;
        }
        if (_countLabel != null)
        {
            // Taken over total, for example 3 of 10 shows as 3/10.
            _countLabel.text = mReceivedInfo.mReceivedNum + "/" + mReceivedInfo.mTotalNum;
        }
        if (_luckyLabel != null)
        {
            // The luckiest receiver's name and amount, separated by one space.
            _luckyLabel.text = mReceivedInfo.mLuckyDogName + " " + mReceivedInfo.mLuckyDogAmount;
        }
        if (_receiverView != null)
        {
            // One cell per receiver, in mReceiverList order. Component 0 of each cell gets the
            // name and component 1 the amount.
            _receiverView.Init(mReceivedInfo.mReceiverList.Count, OnReceiverCellCreate);
            _receiverView.UpdateView();
        }
    }

    private void OnReceiverCellCreate(DlgGridCell cell, int index)
    {
        RedPacketSingleReceiverInfo receiver = mReceivedInfo.mReceiverList[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel amount = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            name.text = receiver.mReceiverName;
        }
        if (amount != null)
        {
            amount.text = receiver.mReceivedAmount.ToString();
        }
    }
}
