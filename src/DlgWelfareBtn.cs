using UnityEngine;

/// <summary>
/// The welfare button on the main UI, with its active mark.
/// </summary>
public class DlgWelfareBtn : DlgChild
{
    public GameObject _activeMark;

    public void ActiveShow(bool show)
    {
        if (_activeMark != null)
        {
            _activeMark.SetActive(show);
        }
    }

    // The mark shows while a welfare activity holds an award not yet taken.
    public void CheckPushWelfare()
    {
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        if (welfareMan == null)
        {
            return;
        }
        UEWelfareActivity[] activities = { welfareMan.GetAccSignInActivity(), welfareMan.GetSevenDayActivity(), welfareMan.GetOpenServerActivity(), welfareMan.GetBuyBackActivity() };
        bool push = false;
        for (int i = 0; i < activities.Length; i++)
        {
            push |= activities[i] != null && activities[i].HasUngetedAward();
        }
        ActiveShow(push);
    }
}
