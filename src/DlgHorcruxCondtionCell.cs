/// <summary>
/// One condition to unlock a horcrux: what it asks for, and a mark when the host meets it.
/// </summary>
public class DlgHorcruxCondtionCell : DlgGridCell
{
    public UILabel _descLabel;
    public UISprite _doneSprite;

    public void SetInfo(UnLockCondition index)
    {
        if (index == null)
        {
            return;
        }
        if (_descLabel != null)
        {
            switch (index.Type)
            {
                case UnLockCondition.ConditionType.Item:
                    _descLabel.text = UEDataUtil.GetItemName(index.ItemId) + " x" + index.ItemNum;
                    break;
                case UnLockCondition.ConditionType.Task:
                    _descLabel.text = index.TaskId.ToString();
                    break;
                case UnLockCondition.ConditionType.Level:
                    _descLabel.text = UIUtility.GetLevelText(index.Level);
                    break;
            }
        }
        if (_doneSprite != null)
        {
            _doneSprite.gameObject.SetActive(index.CanActive());
        }
    }
}
