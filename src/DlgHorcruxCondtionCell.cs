public class DlgHorcruxCondtionCell : DlgGridCell
{
    public void SetInfo(UnLockCondition index)
    {
    }
}
