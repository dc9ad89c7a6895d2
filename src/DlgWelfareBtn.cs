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

    public void CheckPushWelfare()
    {
    }
}
