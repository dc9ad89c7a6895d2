using UnityEngine;

/// <summary>
/// The grade of an instance just finished: its stars, the time it took, the experience and the
/// first-clear money; the leave button takes the host out of the instance.
/// </summary>
public class DlgInstanceResult : DlgPanel
{
    public GameObject[] _stars;
    public UILabel _timeLabel;
    public UILabel _expLabel;
    public UILabel _moneyLabel;
    public DlgButton _leaveButton;

    public override void OnInit()
    {
        base.OnInit();

        if (_leaveButton != null)
        {
            _leaveButton.SetOnClickCallback(LeaveBtnOnClick);
        }
    }

    public void SetInfo(UEGSS2CInstanceGrade gsCmdMsg)
    {
        if (gsCmdMsg == null)
        {
            return;
        }

        for (int i = 0; _stars != null && i < _stars.Length; i++)
        {
            if (_stars[i] != null)
            {
                _stars[i].SetActive(i < gsCmdMsg.grade);
            }
        }

        if (_timeLabel != null)
        {
            _timeLabel.text = UIUtility.TimeToString(gsCmdMsg.used_time);
        }
        if (_expLabel != null)
        {
            _expLabel.text = gsCmdMsg.exp.ToString();
        }
        if (_moneyLabel != null)
        {
            _moneyLabel.text = gsCmdMsg.first_money.ToString();
        }
    }

    public static void LeaveBtnOnClick()
    {
        UEC2SCmd.CmdLeaveInstance();
        UEGlobal.GetUIMan().CloseDialog<DlgInstanceResult>();
    }
}
